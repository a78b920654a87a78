/*
 * Drives the step where an indicator is chosen for a culture and an amount per area and a total
 * amount are entered. CultureId and Area must be set before Initialize. Initialize loads that
 * culture's indicators and, only if there are any, fills the view and subscribes to its events;
 * the area is shown either way. The two amounts are kept consistent through Area: a new amount
 * recomputes the total, and a new total recomputes the amount. Editing either field disables Next
 * until a value is confirmed or an indicator is picked.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.IndicatorsModule
{
    public class IndicatorsPresenter
    {
        private List<Benutzerindikation> _indicators = new List<Benutzerindikation>();
        private Benutzerindikation _selectedIndicator;
        private float _area;
        private float _amount;
        private float _totalAmount;
        /// <summary>
        /// The same format both parses input and formats output, so a displayed value reads back
        /// the same way.
        /// </summary>
        private readonly System.IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;
        private readonly IIndicatorsRepository _indicatorsRepository = new SQLiteIndicatorsRepository();

        private int _workProcessId = -1;
        /// <summary>
        /// Stays -1 until set through CultureId; Initialize queries the repository with whatever
        /// value is held here.
        /// </summary>
        private int _cultureId = -1;

        public IIndicatorsView View { get; set; }

        public float Area
        {
            get { return _area; }
            set { _area = value; }
        }

        public int CultureId
        {
            get { return _cultureId; }
            set { _cultureId = value; }
        }

        public IndicatorsPresenter(IIndicatorsView view)
        {
            View = view;
        }

        public void Initialize()
        {
            _indicators = _indicatorsRepository.GetAll(_cultureId);
            
            // With no indicators, no events are subscribed, so the view's selections reach no
            // handler.
            if (!_indicators.Any())
            {
                View.ShowThereAreNoIndicatorsMessage();
            }
            else
            {
                List<string> indicatorDisplayNames = _indicators.Select(i => i.Bezeichnung).ToList();

                View.InitializeIndicators(indicatorDisplayNames);

                View.IndicatorSelected += OnIndicatorSelected;
                View.AmountSelected += OnAmountSelected;
                View.TotalAmountSelected += OnTotalAmountSelected;
                View.NextRequested += OnNextRequested;
                View.CancelRequested += OnCancelRequested;
                View.AmountChanged += OnAmountClicked;
                View.TotalAmountChanged += OnTotalAmountClicked;
            }
            View.SetArea(_area.ToString(_numberFormat));
        }

        private void OnTotalAmountClicked()
        {
            View.DisableNextButton();
        }

        private void OnAmountClicked()
        {
            View.DisableNextButton();
        }

        private void OnCancelRequested()
        {
            View.FinishIndicatorsActivity();
        }

        private void OnNextRequested()
        {
            // Sends the indicator stored by OnIndicatorSelected together with the latest amount
            // and total.
            View.FinishIndicatorsActivity(_selectedIndicator.Id, _amount, _totalAmount);
        }

        private void OnTotalAmountSelected(string totalAmount)
        {
            if (string.IsNullOrEmpty(totalAmount))
            {
                return;
            }

            // Parse uses the app's number format; empty input, or text it cannot read such as a
            // lone ".", leaves the previous values.
            float parsedTotalAmount;
            if (!float.TryParse(totalAmount, NumberStyles.Float | NumberStyles.AllowThousands, _numberFormat, out parsedTotalAmount))
            {
                return;
            }

            _totalAmount = parsedTotalAmount;
            // Example: Area 2.5 and a total of 10 give an amount of 4. With Area 0, float division
            // yields infinity or NaN instead of throwing.
            _amount = _totalAmount / _area;
            View.SetAmount(_amount.ToString(_numberFormat));
            View.HideSoftInputFromWindow();
            View.EnableNextButton();
        }

        private void OnAmountSelected(string amount)
        {
            if (string.IsNullOrEmpty(amount))
            {
                return;
            }

            float parsedAmount;
            // Uses the same parsing rules as the total amount.
            if (!float.TryParse(amount, NumberStyles.Float | NumberStyles.AllowThousands, _numberFormat, out parsedAmount))
            {
                return;
            }

            _amount = parsedAmount;
            // Example: an amount of 4 on Area 2.5 gives a total of 10.
            _totalAmount = _amount * _area;
            View.SetTotalAmount(_totalAmount.ToString(_numberFormat));
            View.HideSoftInputFromWindow();
            View.EnableNextButton();
        }

        private void OnIndicatorSelected(int position)
        {
            Benutzerindikation indicator = _indicators[position];
            _selectedIndicator = indicator;
            // Picking an indicator overwrites any amount typed earlier with the indicator's
            // MengeProHa and recomputes the total from it.
            _amount = indicator.MengeProHa;
            _totalAmount = _amount*_area; 
            
            View.SetAmount(_amount.ToString(_numberFormat));
            View.SetTotalAmount(_totalAmount.ToString(_numberFormat));
            View.SetParasite(indicator.Schadorganismus);
            // A WartezeitInTagen of -1 is shown as an empty field rather than a number.
            View.SetPause(indicator.WartezeitInTagen == -1 ? string.Empty : indicator.WartezeitInTagen.ToString());
            View.SetUnit(indicator.Einheit);

            View.HideSoftInputFromWindow();
            View.EnableNextButton();
        }
    }
}
