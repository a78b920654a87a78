/*
 * Computes the total amount as amount per ha times area, floors it and writes it to the total
 * amount field; an entered area above the plot's area is refused before calculating.
 */
using System;

namespace GalriRo
{
	public class PlantingCalculatorAmountState : PlantingCalculatorState
	{
		public PlantingCalculatorAmountState(IPlantingCalculatorParameters plantingCalculatorParameters)
			: base(plantingCalculatorParameters)
		{
		}

		public override float Calculate()
		{
			var amountPerHa = PlantingCalculatorParameters.GetAmountPerHa();
			var area = PlantingCalculatorParameters.GetArea();

			if (amountPerHa.Equals(-1))
				throw new ArgumentException();

			if (area.Equals(-1))
				throw new ArgumentException();

			// Example: 2000 per ha over 1.5 ha gives 3000, while 333 per ha over 1.5 ha gives
			// 499.5, floored to 499.
			return (float)Math.Floor(amountPerHa*area);
		}

		public override void SetCalculationResult(string amount)
		{
			MibelioIsPlantingPresenter.SetAmount(amount);
		}

		public override bool CheckViolationsAfterCalculation()
		{
			return false;
		}

		public override void ShowViolationsMessage()
		{
			MibelioIsPlantingPresenter.ShowTooBigAreaMessage();
		}

		public override bool CheckViolationsBeforeCalculation()
		{
			return MibelioIsPlantingPresenter.Flaeche > MibelioIsPlantingPresenter.SelectedPlot.Flaeche;
		}

		/// <summary>
		/// Focuses the amount-per-ha field.
		/// </summary>
		public override void RequestFocusEditText()
		{
			MibelioIsPlantingPresenter.RequestFocusEditTextAmountPerHa();
		}
	}
}
