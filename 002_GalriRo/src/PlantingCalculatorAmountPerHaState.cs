/*
 * Computes the amount per ha as total amount divided by area, floors it to a whole number and
 * writes it to the amount-per-ha field; an area above the plot's area is refused first.
 */
using System;

namespace GalriRo
{
	public class PlantingCalculatorAmountPerHaState : PlantingCalculatorState
	{
		public PlantingCalculatorAmountPerHaState(IPlantingCalculatorParameters plantingCalculatorParameters)
			: base(plantingCalculatorParameters)
		{
		}

		public override float Calculate()
		{
			var amount = PlantingCalculatorParameters.GetAmount();
			var area = PlantingCalculatorParameters.GetArea();

			// Zero area is tested before the -1 checks so it reaches the divide-by-zero message.
			// For example, amount 1000 and area 0.3 give 3333.33, which is floored to 3333.
			if (area.Equals(0.0f))
				throw new DivideByZeroException();

			if (area.Equals(-1))
				throw new ArgumentException();

			if (amount.Equals(-1))
				throw new ArgumentException();

			return (float)Math.Floor(amount/area);
		}

		public override void SetCalculationResult(string amountPerHa)
		{
			MibelioIsPlantingPresenter.SetAmountPerHa(amountPerHa);
		}

		public override bool CheckViolationsAfterCalculation()
		{
			return false;
		}

		public override void ShowViolationsMessage()
		{
			MibelioIsPlantingPresenter.ShowTooBigAreaMessage();
		}

		/// <summary>
		/// Needs SelectedPlot set, which the presenter's Calculate checks before calling this.
		/// </summary>
		public override bool CheckViolationsBeforeCalculation()
		{
			return MibelioIsPlantingPresenter.Flaeche > MibelioIsPlantingPresenter.SelectedPlot.Flaeche;
		}

		/// <summary>
		/// Focuses the area field.
		/// </summary>
		public override void RequestFocusEditText()
		{
			MibelioIsPlantingPresenter.RequestFocusEditTextArea();
		}
	}
}
