/*
 * Contract for the harvest screen: profit per hectare comes in as text and leaves as a float, with
 * a decimal-number alert and ApproveValidation alongside.
 */
using System;

namespace GalriRo.Harvest
{
    public interface IHarvestView
    {
        event Action<string> ProfitProHaChanged;

        event Action NextRequested;

        event Action CancelRequested;

        void SetProfitProHa(string profitProHa);

        void FinishHarvestActivity(float profitProHa);

        void CancelHarvestActivity();

        void ShowDecimalNumberAlert();

        void ApproveValidation();
    }
}
