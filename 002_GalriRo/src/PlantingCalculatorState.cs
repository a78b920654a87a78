/*
 * Base of the three calculator modes: amount, amount per ha and area. Each mode decides which
 * figure it computes, which checks guard it and which field gets focus, and ChangeState swaps in a
 * new mode on the presenter. The presenter calls CheckViolationsBeforeCalculation, Calculate,
 * CheckViolationsAfterCalculation and SetCalculationResult in that order.
 */
using GalriRo.DataStructures;

namespace GalriRo
{
	public abstract class PlantingCalculatorState
	{
		protected IPlantingCalculatorParameters PlantingCalculatorParameters;
		protected MibelioIsPlantingPresenter MibelioIsPlantingPresenter;

		public PlantingCalculatorState(
			IPlantingCalculatorParameters plantingCalculatorParameters)
		{
			PlantingCalculatorParameters = plantingCalculatorParameters;
			// This cast fails unless the parameters object is a MibelioIsPlantingPresenter.
			MibelioIsPlantingPresenter = (MibelioIsPlantingPresenter) plantingCalculatorParameters;
		}

		/// <summary>
		/// Builds a fresh state for the chosen mode and stores it on the presenter.
		/// </summary>
		public void ChangeState(PlantingCalculationState plantingCalculationState)
		{
			switch (plantingCalculationState)
			{
				case PlantingCalculationState.Amount:
					MibelioIsPlantingPresenter.PlantingCalculatorState = new PlantingCalculatorAmountState(MibelioIsPlantingPresenter);
					break;
				case PlantingCalculationState.AmountPerHa:
					MibelioIsPlantingPresenter.PlantingCalculatorState = new PlantingCalculatorAmountPerHaState(MibelioIsPlantingPresenter);
					break;
				case PlantingCalculationState.Area:
					MibelioIsPlantingPresenter.PlantingCalculatorState = new PlantingCalculatorAreaState(MibelioIsPlantingPresenter);
					break;
				default:
					break;
			}

			// Focus goes through the presenter's current state, which is the new one, or the
			// unchanged one for an unmatched value.
			MibelioIsPlantingPresenter.PlantingCalculatorState.RequestFocusEditText();
		}

		public abstract float Calculate();
		public abstract void SetCalculationResult(string calculationResult);
		public abstract bool CheckViolationsAfterCalculation();
		public abstract void ShowViolationsMessage();
		public abstract bool CheckViolationsBeforeCalculation();
		public abstract void RequestFocusEditText();
	}
}
