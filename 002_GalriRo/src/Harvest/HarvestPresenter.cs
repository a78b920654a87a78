/*
 * Edits the yield per hectare for a harvest booking. It shows a stored value, checks each typed
 * change against a plain decimal pattern, and keeps the last valid number for the finish call.
 */
using GalriRo.DataStructures;
using GalriRo.Repositories;
using System;
using System.Text.RegularExpressions;

namespace GalriRo.Harvest
{
    public class HarvestPresenter
    {
        private IHarvestView View;

        private float _profitPerHa;

        public float ProfitPerHa
        {
            get { return _profitPerHa; }
            set { _profitPerHa = value; }
        }


        IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;

        public HarvestPresenter(IHarvestView view)
        {
            View = view;
        }

        public void Initialize()
        {
            // A value of zero or below leaves the field empty.
            if (_profitPerHa > 0)
                View.SetProfitProHa(_profitPerHa.ToString(_numberFormat));

            View.ProfitProHaChanged += OnProfitProHaChanged;
            View.NextRequested += OnNextRequested;
            View.CancelRequested += OnCancelRequested;
        }

        private void OnCancelRequested()
        {
            View.CancelHarvestActivity();
        }

        private void OnNextRequested()
        {
            View.FinishHarvestActivity(_profitPerHa);
        }
        private void OnProfitProHaChanged(string profitPerHa)
        {
            // Empty and malformed input both trigger the alert and keep the last valid value. For
            // example, "12." fails the pattern while being typed, so _profitPerHa keeps the value
            // parsed from "12".
            if (string.IsNullOrEmpty(profitPerHa))
            {
                View.ShowDecimalNumberAlert();
                return;
            }

            if (!ValidateDecimalNumber(profitPerHa))
            {
                View.ShowDecimalNumberAlert();
                return;
            }

            View.ApproveValidation();
            _profitPerHa = Convert.ToSingle(profitPerHa,_numberFormat);
        }

        private bool ValidateDecimalNumber(string number)
        {
            // Accepts digits with an optional dot part and digits after it, for example "12",
            // "12.5" or ".5". A comma is never accepted, nor a second dot ("1..5" would not convert).
            var regex = new Regex(@"^\d*([.]\d+|\d*)$");

            // The pattern also matches an empty string, which OnProfitProHaChanged rejects before
            // calling this.
            return regex.Match(number).Success;
        }
    }
}
