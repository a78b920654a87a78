/*
 * Computes the area as total amount divided by amount per ha, without rounding, and refuses the
 * result when it exceeds the selected plot's area.
 */
using System;

namespace GalriRo
{
	public class PlantingCalculatorAreaState : PlantingCalculatorState
	{
		/// <summary>
		/// Last computed area, kept for CheckViolationsAfterCalculation; it is 0 before the first
		/// Calculate.
		/// </summary>
		private float _area;
		public PlantingCalculatorAreaState(IPlantingCalculatorParameters plantingCalculatorParameters)
			: base(plantingCalculatorParameters)
		{
		}

		public override float Calculate()
		{
			var amount = PlantingCalculatorParameters.GetAmount();
			var amountPerHa = PlantingCalculatorParameters.GetAmountPerHa();

			if (amountPerHa.Equals(0.0f))
				throw new DivideByZeroException();

			if (amountPerHa.Equals(-1))
				throw new ArgumentException();

			if (amount.Equals(-1))
				throw new ArgumentException();
				
			// Not floored, unlike the other modes: 3000 over 2000 gives 1.5.
			_area = amount/amountPerHa;

			return _area;
		}

		public override void SetCalculationResult(string area)
		{
			MibelioIsPlantingPresenter.SetArea(area);
		}

		/// <summary>
		/// Compares the value from the last Calculate, so it must run after it, as the presenter's
		/// Calculate does.
		/// </summary>
		public override bool CheckViolationsAfterCalculation()
		{
			return MibelioIsPlantingPresenter.SelectedPlot.Flaeche < _area;
		}

		public override void ShowViolationsMessage()
		{
			MibelioIsPlantingPresenter.ShowTooBigAreaMessage();
		}

		public override bool CheckViolationsBeforeCalculation()
		{
			return false;
		}

		public override void RequestFocusEditText()
		{
			MibelioIsPlantingPresenter.RequestFocusEditTextAmount();
		}
	}
}
