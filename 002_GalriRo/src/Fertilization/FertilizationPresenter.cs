/*
 * Drives the fertilizer selection screen: it loads every fertilizer, lets the user pick ones not
 * yet chosen, and asks for either an amount per hectare or a total for the whole area. The chosen
 * fertilizers and their booking rows are kept in two lists that share indexes. Initialize
 * subscribes to the view's events, and each handler updates the lists and tells the view what to
 * show. SelectedFertilizers and SelectedBookingFertilizers should be set before Initialize, which
 * fills the table from them; both lists are handed back when the user moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using Plugin.CurrentActivity;
using AlertDialog = Android.App.AlertDialog;
using GalriRo.Repositories;

namespace GalriRo.Fertilization
{
    public class FertilizationPresenter
    {
        public IFertilizationView View { get; set; }

        private List<Duengemittel> _fertilizers = new List<Duengemittel>();
        /// <summary>
        /// Holds picks waiting for the amount dialog; they join the selected lists only on
        /// approval.
        /// </summary>
        private List<Duengemittel> _preSelectedFertilizers = new List<Duengemittel>();

        /// <summary>
        /// Entry i of this list and entry i of _selectedBookingFertilizers describe the same
        /// fertilizer, and deleting and editing by position rely on that.
        /// </summary>
        private List<Duengemittel> _selectedFertilizers = new List<Duengemittel>();

        public List<Duengemittel> SelectedFertilizers
        {
            get { return _selectedFertilizers; }
            // A null value is ignored, so the list is never null.
            set
            {
                if (value == null)
                    return;

                _selectedFertilizers = value;
            }
        }


        private List<BuchungDuengemittel> _selectedBookingFertilizers = new List<BuchungDuengemittel>();

        public List<BuchungDuengemittel> SelectedBookingFertilizers
        {
            get { return _selectedBookingFertilizers; }
            set
            {
                if (value == null)
                    return;

                this._selectedBookingFertilizers = value;
            }
        }

        private float _area;

        private float _amount;
        /// <summary>
        /// Last entered per-hectare amount and total; each one is derived from the other through
        /// _area.
        /// </summary>
        private float _totalAmount;

        IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;

        IFertilizersRepository _fertilizersRepository = new SQLitePCLDuengemittelRepository();

        private int _workProcessId = -1;
        /// <summary>
        /// Row being edited, set by the edit request handlers before the matching edited event
        /// arrives; starts at -1.
        /// </summary>
        private int _editPosition = -1;

        public FertilizationPresenter(IFertilizationView view)
        {
            View = view;
        }

        /// <summary>
        /// The area in hectares turns totals into per-hectare amounts and back. A second call would
        /// subscribe every handler again.
        /// </summary>
        public void Initialize(float area)
        {
            _area = area;
            View.SetArea(_area.ToString(_numberFormat));
            _fertilizers = _fertilizersRepository.GetAll();

            View.ButtonAddClicked += OnButtonAddClicked;
            View.FertilizersSelected += OnFertilizersSelected;
            View.AmountSelected += OnAmountSelected;
            View.TotalAmountSelected += OnTotalAmountSelected;
            View.NextRequested += OnNextRequested;
            View.CancelRequested += OnCancelRequested;
            View.AmountSelectionApproved += OnAmountSelectionApproved;
            View.EditAmountRequested += OnEditAmountRequested;
            View.EditTotalAmountRequested += OnEditTotalAmountRequested;
            View.AmountEdited += OnAmountEdited;
            View.TotalAmountEdited += OnTotalAmountEdited;
            View.FertilizersDeleted += OnFertilizersDeleted;

            // Seeds the amount from the first existing booking row, so a restored selection is not
            // treated as lacking an amount in OnNextRequested.
            if (_selectedBookingFertilizers.Any())
                _amount = _selectedBookingFertilizers.First().MengeProHa;

            View.FillFertilizersTable(_selectedFertilizers, _selectedBookingFertilizers);

        }

        private void OnFertilizersDeleted(List<int> selectedPositions)
        {
            // Walking backwards keeps lower positions valid: for positions 1 and 3, index 3 is
            // removed first, so index 1 still names the original second row. This relies on the
            // positions arriving in ascending order.
            for (int i = selectedPositions.Count - 1; i >= 0; i--)
            {
                var position = selectedPositions[i];
                _selectedFertilizers.Remove(_selectedFertilizers.ElementAt(position));
                _selectedBookingFertilizers.Remove(_selectedBookingFertilizers.ElementAt(position));
            }
            View.ClearFertilizersTable(selectedPositions);
        }

        private void OnTotalAmountEdited(string totalAmount)
        {
            // An empty or partly typed value (a lone ".") is ignored, as in the selection handlers.
            if (string.IsNullOrEmpty(totalAmount) || (totalAmount.Length.Equals(1) && totalAmount[0].Equals('.')))
            {
                return;
            }

            // The per-hectare amount is the total divided by the area; for example, 100 over 2.5
            // ha gives 40. With an area of zero, float division yields infinity instead of
            // throwing.
            var editedAmount = float.Parse(totalAmount, _numberFormat) / _area;

            var fertilizer = _selectedFertilizers[_editPosition];
            // The booking row is found by fertilizer id rather than by position, and First throws
            // if no row carries that id.
            var bookingFertilizer = _selectedBookingFertilizers.Where(selectedBookingFertilizer => selectedBookingFertilizer.DuengemittelId.Equals(fertilizer.Id)).First();

            bookingFertilizer.MengeProHa = editedAmount;
            bookingFertilizer.Gesamtmenge = float.Parse(totalAmount, _numberFormat);

            View.SetEditedAmounts(_editPosition, editedAmount.ToString(_numberFormat), totalAmount);
        }

        private void OnAmountEdited(string amount)
        {
            if (string.IsNullOrEmpty(amount) || (amount.Length.Equals(1) && amount[0].Equals('.')))
            {
                return;
            }

            // Reverse of the total edit: 40 per ha on 2.5 ha gives a total of 100.
            var editedTotalAmount = _area * float.Parse(amount, _numberFormat);

            var fertilizer = _selectedFertilizers[_editPosition];
            var bookingFertilizer = _selectedBookingFertilizers.Where(selectedBookingFertilizer => selectedBookingFertilizer.DuengemittelId.Equals(fertilizer.Id)).First();

            bookingFertilizer.MengeProHa = float.Parse(amount, _numberFormat);
            bookingFertilizer.Gesamtmenge = editedTotalAmount;

            View.SetEditedAmounts(_editPosition, amount, editedTotalAmount.ToString(_numberFormat));
        }


        private void OnEditTotalAmountRequested(int position)
        {
            _editPosition = position;
            View.ShowEditTotalAmountMessage();
        }

        private void OnEditAmountRequested(int position)
        {
            _editPosition = position;
            View.ShowEditAmountMessage();
        }

        private void OnCancelRequested()
        {
            View.CancelFertilizationActivity();
        }

        private void OnAmountSelectionApproved()
        {
            // Every fertilizer picked in one dialog gets the same per-hectare amount and total.
            foreach (var selectedFertilizer in _preSelectedFertilizers)
            {
                _selectedFertilizers.Add(selectedFertilizer);
                _selectedBookingFertilizers.Add(new BuchungDuengemittel
                {
                    DuengemittelId = selectedFertilizer.Id,
                    MengeProHa = _amount,
                    Gesamtmenge = _totalAmount
                });
            }

            _preSelectedFertilizers = new List<Duengemittel>();
            // The whole table is cleared and rebuilt, so the new rows appear together with the
            // existing ones.
            View.ClearFertilizersTable(Enumerable.Range(0, _selectedFertilizers.Count).ToList());
            View.FillFertilizersTable(_selectedFertilizers, _selectedBookingFertilizers);
        }

        private void OnNextRequested()
        {
            // _amount holds the last value typed or the value seeded in Initialize, not a per-row
            // value; the warning is shown and the activity finishes either way.
            if (_amount.Equals(0))
            {
                View.ShowFertilizersWithoutAmountAddedMessage();
            }
            View.FinishFertilizationActivity(_selectedFertilizers, _selectedBookingFertilizers);
        }

        private void OnTotalAmountSelected(string totalAmount)
        {
            if (string.IsNullOrEmpty(totalAmount) || (totalAmount.Length.Equals(1) && totalAmount[0].Equals('.')))
            {
                return;
            }

            _totalAmount = float.Parse(totalAmount, _numberFormat);
            _amount = _totalAmount / _area;
            View.SetAmount(_amount.ToString(_numberFormat));
        }

        private void OnAmountSelected(string amount)
        {
            if (string.IsNullOrEmpty(amount) || (amount.Length.Equals(1) && amount[0].Equals('.')))
            {
                return;
            }

            _amount = float.Parse(amount, _numberFormat);
            _totalAmount = _amount * _area;
            View.SetTotalAmount(_totalAmount.ToString(_numberFormat));
        }

        private void OnFertilizersSelected(List<int> positions)
        {
            // The positions refer to the list shown by OnButtonAddClicked, so the available list
            // is rebuilt with the same filter and order to map them back.
            var selectedFertilizersIds = _selectedFertilizers.Select(fertilizer => fertilizer.Id);
            var availableFertilizers = _fertilizers.Where(fertilizer => !selectedFertilizersIds.Contains(fertilizer.Id)).ToList();

            foreach (var position in positions)
            {
                _preSelectedFertilizers.Add(availableFertilizers.ElementAt(position));
            }

            View.ShowAmountDialog();
        }

        private void OnButtonAddClicked()
        {
            var selectedFertilizersIds = _selectedFertilizers.Select(fertilizer => fertilizer.Id);
            var availableFertilizers = _fertilizers.Where(fertilizer => !selectedFertilizersIds.Contains(fertilizer.Id));
            // An empty repository and a fully used list get different messages, and the empty
            // check comes first.
            if (!_fertilizers.Any())
            {
                View.ShowNoAvailableFertilizersMessage();
                return;
            }
            if (!availableFertilizers.Any())
            {
                View.ShowAllFertilizersSelectedMessage();
                return;
            }
            View.ShowFertilizersForSelection(availableFertilizers.ToList());
        }
    }
}
