using System;
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.PlantsProtection
{
    /// <summary>
    /// Clase para controlar los datos de la vista de protección de plantas.
    /// </summary>
    public class PlantsProtectionPresenter
    {
        /// <summary>
        /// _selectedBookingProtectors runs parallel to _selectedProtectors: entry i of one belongs
        /// to entry i of the other and to row i in the view. Every add and remove must touch both
        /// lists and the view together.
        /// </summary>
        List<BuchungPflanzenschutzmittel> _selectedBookingProtectors = new
            List<BuchungPflanzenschutzmittel>();
        List<Pflanzenschutzmittel> _selectedProtectors = new
            List<Pflanzenschutzmittel>();
        List<Pflanzenschutzmittel> _protectors = new
            List<Pflanzenschutzmittel>();

        /// <summary>
        /// _selectedBookingIndicators runs parallel to _selectedIndicators and to the indicator
        /// rows in the view, index by index. Keep all three in step on every change.
        /// </summary>
        List<BuchungBenutzerindikation> _selectedBookingIndicators = new 
            List<BuchungBenutzerindikation>();
        List<Benutzerindikation> _selectedIndicators = new 
            List<Benutzerindikation>();

        IIndicatorsRepository _indicatorsRepository = new SQLiteIndicatorsRepository();

        /// <summary>
        /// Vista de protección de plantas.
        /// </summary>
        IPlantsProtectionControlView _plantsProtectionControlView;

        /// <summary>
        /// Vista de protección de plantas.
        /// </summary>
        public IPlantsProtectorsView ProtectorsView { get; set; }

        int _cultureId = -1;
        float _area;
        float _amount;
        float _totalAmount;
        int _workProcessId = -1;

        int _currentProtectorPosition;
        int _currentIndicatorPosition;

        // Atributo de tratamiento de los float (necesario para Android)
        IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;

        /// <summary>
        /// Lista de los pflanzenschutzmittel (buchungen) seleccionados por el usuario.
        /// </summary>
        public List<BuchungPflanzenschutzmittel> SelectedBookingProtectors
        {
            get { return _selectedBookingProtectors; }
            set { _selectedBookingProtectors = value; }
        }

        /// <summary>
        /// Lista de protectores de hojas seleccionados por el usuario.
        /// </summary>
        public List<Pflanzenschutzmittel> SelectedProtectors
        {
            get { return _selectedProtectors; }
            set { _selectedProtectors = value; }
        }

        /// <summary>
        /// Repositorio de protectores de hojas.
        /// </summary>
        IProtectorsRepository _protectorsRepository { get; set; }

        /// <summary>
        /// Repositorio de protectores de hojas por kulturart.
        /// </summary>
        IProtectorsCulturesRepository _protectorsCulturesRepository { get; set; }

        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        /// <param name="view">Vista de protección de plantas.</param>
        public PlantsProtectionPresenter(IPlantsProtectionControlView view)
        {
            _plantsProtectionControlView = view;
            ProtectorsView = view;
            IndicatorsView = view;
            _protectorsRepository = new SQLiteProtectorsRepository();
            _protectorsCulturesRepository = new SQLiteProtectorsCulturesRepository();
        }

        /// <summary>
        /// Inicializa la vista.
        /// </summary>
        public void InitializeProtectionPresenter()
        {
            // CultureId and Area must be assigned before this call. The available protectors are
            // filtered by _cultureId here, and the area is shown as it stands. Until then the
            // culture is -1 and the area is 0.
            InitializePlantsProtectorsView();
            InitializePlantsIndicatorsView();
            _plantsProtectionControlView.SetArea(_area.ToString(_numberFormat));
            // Subscriptions are added on every call, so calling this method twice would run each
            // handler twice.
            _plantsProtectionControlView.NextRequested += OnNextRequested;
            _plantsProtectionControlView.CancelRequested += OnCancelRequested;
        }

        /// <summary>
        /// Función para controlar la vista de los protectores.
        /// </summary>
        public void InitializePlantsProtectorsView()
        {
            // Each call adds another set of handlers, so run this only once per view.
            ProtectorsView.ButtonAddProtectorClicked += OnButtonAddProtectorClicked;
            ProtectorsView.ProtectorSelected += OnProtectorSelected;
            ProtectorsView.ProtectorsDeleted += OnProtectorsDeleted;
            ProtectorsView.EditProtectorAmountClicked += OnEditProtectorAmountClicked;
            ProtectorsView.ProtectorAmountChanged += OnProtectorAmountChanged;
            ProtectorsView.EditProtectorTotalAmountClicked += OnEditProtectorTotalAmountClicked;
            ProtectorsView.ProtectorTotalAmountChanged += OnProtectorTotalAmountChanged;

            // Obtener protectores asociados a la cultura.
            IList<long> protectorsIdsSelectedCulture =
                _protectorsCulturesRepository.GetProtectorsIdsByCultureId(_cultureId);

            // Obtener protectores: todos.
            _protectors = _protectorsRepository.GetProtectors();

            // Obtener protectores: los que estan en la cultura seleccionada.
            _protectors = _protectors
                .Where(protector => protectorsIdsSelectedCulture.Contains(protector.Id))
                .ToList();

            // Restores rows for selections assigned before initialization. It assumes
            // SelectedProtectors and SelectedBookingProtectors were set with equal lengths in
            // matching order. Otherwise ElementAt throws or pairs the wrong amounts with a name.
            for (int i = 0; i < _selectedProtectors.Count; i++)
            {
                var protector = _selectedProtectors.ElementAt(i);
                var bookingProtector = _selectedBookingProtectors.ElementAt(i);
                ProtectorsView.AddProtector
                   (protector.Bezeichnung,
                   bookingProtector.MengeProHa.ToString(_numberFormat),
                   bookingProtector.Gesamtmenge.ToString(_numberFormat));
            }
        }

        /// <summary>
        /// Muestra los protectores disponibles.
        /// </summary>
        void OnButtonAddProtectorClicked()
        {
            // Remover los protectores que ya se agrega
            List<Pflanzenschutzmittel> remainingProtectors = _protectors
                .Except(_selectedProtectors).ToList();

            // Only products allowed for the culture and not yet chosen are offered. Except
            // compares items with the type's equality, so this relies on the repository returning
            // instances that compare equal to those already selected.
            ProtectorsView.ShowProtectors(remainingProtectors);
        }

        /// <summary>
        /// Muestra el cuadro de texto para editar la cantidad del protector
        /// </summary>
        /// <param name="position">Position.</param>
        void OnEditProtectorAmountClicked(int position)
        {
            _currentProtectorPosition = position;
            ProtectorsView.ShowEditProtectorAmountMessage();
        }

        /// <summary>
        /// Muestra el cuadro de texto para editar la cantidad total del protector
        /// </summary>
        /// <param name="position">Position.</param>
        void OnEditProtectorTotalAmountClicked(int position)
        {
            _currentProtectorPosition = position;
            ProtectorsView.ShowEditProtectorTotalAmountMessage();
        }

        /// <summary>
        /// Cambia los valores de la cantidad del protector.
        /// </summary>
        /// <param name="amount">Cantidad del protector.</param>
        void OnProtectorAmountChanged(string amount)
        {
            // _currentProtectorPosition was set by the edit click that opened the dialog. It must
            // still point at the same row, so rows must not be deleted between opening the dialog
            // and confirming it.
            var bookingProtector
            = _selectedBookingProtectors.ElementAt(_currentProtectorPosition);

            // Actualizar protectores (buchungen)
            bookingProtector.MengeProHa = float.Parse(amount, _numberFormat);
            // Total for the area, rounded to two decimals. For example, 1.5 per ha on 2.35 ha
            // gives 3.525, which is stored as about 3.52 or 3.53 depending on float representation
            // and midpoint rounding. The per-hectare value is kept exactly as entered.
            bookingProtector.Gesamtmenge = (float)Math.Round((bookingProtector.MengeProHa * _area), 2);

            // Actualizar vista
            ProtectorsView.SetProtectorAmount(
                _currentProtectorPosition, bookingProtector.MengeProHa.ToString(_numberFormat));
            ProtectorsView.SetProtectorTotalAmount(
                _currentProtectorPosition, bookingProtector.Gesamtmenge.ToString(_numberFormat));
        }

        /// <summary>
        /// Cambia los protectores seleccionados (hojas).
        /// </summary>
        /// <param name="positions">Posiciones de los protectores (hojas).</param>
        void OnProtectorsDeleted(List<int> positions)
        {
            // Delete from the highest position to the lowest, so that removing one entry does not
            // shift the indices of the entries still to be removed. This holds only if the view
            // passes positions in ascending order. Reverse changes the caller's list in place.
            positions.Reverse();
            foreach (var position in positions)
            {
                _selectedProtectors.RemoveAt(position);
                _selectedBookingProtectors.RemoveAt(position);
                ProtectorsView.RemoveProtector(position);
            }
        }

        /// <summary>
        /// Funcion para agregar un protector (hoja), en el objeto 'Buchungen'.
        /// y actualiza la tabla para mostrarlo.
        /// </summary>
        /// <param name="protector">Protector</param>
        void OnProtectorSelected(Pflanzenschutzmittel protector)
        {
            // A new entry starts with zero per hectare and zero total until the user edits it.
            _selectedProtectors.Add(protector);

            // Crear objeto con los protectores (aplicacion).
            _selectedBookingProtectors.Add(new BuchungPflanzenschutzmittel
            {
                PflanzenschutzmittelId = protector.Id,
                MengeProHa = 0,
                Gesamtmenge = 0
            });

            // Mostrar en la tabla. 
            ProtectorsView.AddProtector (protector.Bezeichnung, "0", "0");
        }

        /// <summary>
        /// Cambia los valores de la cantidad total del protector.
        /// </summary>
        /// <param name="totalAmount">Total amount.</param>
        void OnProtectorTotalAmountChanged(string totalAmount)
        {
            var bookingProtector
            = _selectedBookingProtectors.ElementAt(_currentProtectorPosition);

            // Actualizar protectores (Buchungen)
            bookingProtector.Gesamtmenge = float.Parse(totalAmount, _numberFormat);
            // Per-hectare value derived from the entered total and rounded to two decimals. For
            // example, 10 on an area of 3 gives 3.33, so 3.33 × 3 no longer returns exactly 10.
            // When _area is 0, float division gives infinity or NaN instead of throwing.
            bookingProtector.MengeProHa = (float)Math.Round((bookingProtector.Gesamtmenge / _area), 2);

            // Actualizar vista
            ProtectorsView.SetProtectorAmount(
                _currentProtectorPosition, bookingProtector.MengeProHa.ToString(_numberFormat));
            ProtectorsView.SetProtectorTotalAmount(
                _currentProtectorPosition, bookingProtector.Gesamtmenge.ToString(_numberFormat));
        }

        /// <summary>
        /// Lista de los indicadores seleccionadas por el usuario.
        /// </summary>
        public List<BuchungBenutzerindikation> SelectedBookingIndicators
        {
            get { return _selectedBookingIndicators; }
            set { _selectedBookingIndicators = value; }
        }

        /// <summary>
        /// Lista de indicadores seleccionados por el usuario.
        /// </summary>
        public List<Benutzerindikation> SelectedIndicators
        {
            get { return _selectedIndicators; }
            set { _selectedIndicators = value; }
        }

        /// <summary>
        /// Vista de protección de plantas.
        /// </summary>
        public IPlantsIndicatorsView IndicatorsView { get; set; }

        /// <summary>
        /// Función para controlar la vista de los indicadores.
        /// </summary>
        public void InitializePlantsIndicatorsView()
        {
            // Each call adds another set of handlers, so run this only once per view.
            IndicatorsView.ButtonAddIndicatorClicked += OnButtonAddClicked;
            IndicatorsView.IndicatorSelected += OnIndicatorSelected;
            IndicatorsView.IndicatorsDeleted += OnIndicatorsDeleted;
            IndicatorsView.EditIndicatorAmountClicked += OnEditAmountClicked;
            IndicatorsView.EditIndicatorTotalAmountClicked += OnEditTotalAmountClicked;
            IndicatorsView.IndicatorAmountChanged += OnAmountChanged;
            IndicatorsView.IndicatorTotalAmountChanged += OnTotalAmountChanged;

            // Rebuilds indicator rows from lists assigned before initialization. Both lists must
            // be the same length and in matching order for the pairing by index to hold.
            for (int i = 0; i < _selectedIndicators.Count; i++)
            {
                var indicator = _selectedIndicators.ElementAt(i);
                var bookingIndicator = _selectedBookingIndicators.ElementAt(i);
                IndicatorsView.AddIndicator(
                    indicator.Bezeichnung, 
                    bookingIndicator.MengeProHa.ToString(_numberFormat), 
                    bookingIndicator.Gesamtmenge.ToString(_numberFormat));
            }
        }

        /// <summary>
        /// Muestra todos los indicadores disponibles, según la cultura seleccionada.
        /// </summary>
        void OnButtonAddClicked()
        {
            // Indicator choice happens in a separate activity that receives the culture and area.
            // The result returns through IndicatorSelected with per-hectare and total amounts
            // already filled in.
            IndicatorsView.StartIndicatorsActivity(_cultureId, _area);
        }

        /// <summary>
        /// Agrega un indicador a la lista 'SelectedBookingIndicators', que contiene todos 
        /// los indicadores seleccionados por el usuario. Ademas agrega el indicador en 
        /// la vista.
        /// </summary>
        /// <param name="selectedIndicatorId">Id del indicador seleccionado.</param>
        /// <param name="selectedIndicatorAmount">Cantidad del indicador seleccionado.</param>
        /// <param name="selectedIndicatorTotalAmount">Cantidad total del indicador 
        /// seleccionado.</param>
        void OnIndicatorSelected(int selectedIndicatorId, float selectedIndicatorAmount, 
                                float selectedIndicatorTotalAmount)
        {
            string amount = selectedIndicatorAmount.ToString(_numberFormat);
            string totalAmount = selectedIndicatorTotalAmount.ToString(_numberFormat);

            // The culture of the current booking is written onto the fetched indicator before it
            // is stored in the selection.
            Benutzerindikation indicator = _indicatorsRepository.GetById(selectedIndicatorId);
            indicator.KulturartId = _cultureId;

            _selectedIndicators.Add(indicator);
            _selectedBookingIndicators.Add(new BuchungBenutzerindikation
            {
                MengeProHa = selectedIndicatorAmount,
                Gesamtmenge = selectedIndicatorTotalAmount,
                BenutzerindikationId = selectedIndicatorId
            });

            IndicatorsView.AddIndicator(indicator.Bezeichnung, amount, totalAmount);
        }

        /// <summary>
        /// Elimina de la lista los indicadores que se han seleccionado para eliminar.
        /// </summary>
        /// <param name="positions">Indices de los indicadores seleccionados para eliminar.</param>
        void OnIndicatorsDeleted(List<int> positions)
        {
            // Delete from the highest position to the lowest, so that earlier removals do not
            // shift the positions still pending. This relies on ascending input, and the caller's
            // list is reversed in place.
            positions.Reverse();
            foreach (var position in positions)
            {
                _selectedIndicators.RemoveAt(position);
                _selectedBookingIndicators.RemoveAt(position);
                IndicatorsView.RemoveIndicator(position);
            }
        }

        /// <summary>
        /// Muestra el cuadro de texto para editar la cantidad del indicador.
        /// </summary>
        /// <param name="position">Position.</param>
        void OnEditAmountClicked(int position)
        {
            _currentIndicatorPosition = position;
            IndicatorsView.ShowEditIndicatorAmountMessage();
        }

        /// <summary>
        /// Muestra el cuadro de texto para editar la cantidad total del indicador.
        /// </summary>
        /// <param name="position">Position.</param>
        void OnEditTotalAmountClicked(int position)
        {
            _currentIndicatorPosition = position;
            IndicatorsView.ShowEditIndicatorTotalAmountMessage();
        }

        /// <summary>
        /// Cambia los valores de la cantidad del indicador.
        /// </summary>
        /// <param name="amount">Cantidad del indicador.</param>
        void OnAmountChanged(string amount)
        {
            // _currentIndicatorPosition comes from the last edit click, so the row list must not
            // change while the dialog is open.
            var bookingIndicator 
            = _selectedBookingIndicators.ElementAt(_currentIndicatorPosition);

            // Actualizar indicador (buchungen)
            bookingIndicator.MengeProHa = float.Parse(amount, _numberFormat);
            // Total for the area, rounded to two decimals. For example, 2 per ha on 0.125 ha gives
            // 0.25.
            bookingIndicator.Gesamtmenge = (float)Math.Round((bookingIndicator.MengeProHa * _area), 2);

            // Actualizar vista
            IndicatorsView.SetIndicatorAmount(
                _currentIndicatorPosition, bookingIndicator.MengeProHa.ToString(_numberFormat));
            IndicatorsView.SetIndicatorTotalAmount(
                _currentIndicatorPosition, bookingIndicator.Gesamtmenge.ToString(_numberFormat));
        }

        /// <summary>
        /// Cambia los valores de la cantidad total del indicador.
        /// </summary>
        /// <param name="totalAmount">Total amount.</param>
        void OnTotalAmountChanged(string totalAmount)
        {
            var bookingIndicator 
            = _selectedBookingIndicators.ElementAt(_currentIndicatorPosition);

            // Actualizar indicador (Buchungen)
            bookingIndicator.Gesamtmenge = float.Parse(totalAmount, _numberFormat);
            // Per-hectare value from the total, rounded to two decimals. For example, 5 on 0.3 ha
            // gives 16.67. With an area of 0 the result is infinity or NaN instead of an
            // exception.
            bookingIndicator.MengeProHa = (float)Math.Round((bookingIndicator.Gesamtmenge / _area), 2);

            // Actualizar vista
            IndicatorsView.SetIndicatorAmount(
                _currentIndicatorPosition, bookingIndicator.MengeProHa.ToString(_numberFormat));
            IndicatorsView.SetIndicatorTotalAmount(
                _currentIndicatorPosition, bookingIndicator.Gesamtmenge.ToString(_numberFormat));
        }

        #region Propiedades

        /// <summary>
        /// Propiedad de la kulturart.
        /// </summary>
        public int CultureId
        {
            set 
            {
                _cultureId = value;
            }
            get
            {
                return _cultureId;
            }
        }

        /// <summary>
        /// Propiedad de la area.
        /// </summary>
        public float Area
        {
            set
            {
                _area = value;
            }
            get
            {
                return _area;
            }
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Metodo que captura la peticion de la vista y avisa al activity principal.
        /// </summary>
        void OnNextRequested()
        {
            // Indicadores
            List<string> indicators = _selectedIndicators
                .Select(indicator => indicator.ToString()).ToList();

            // Indicadores (buchungen)
            List<string> bookingsIndicators = _selectedBookingIndicators
               .Select(bookingIndicator => bookingIndicator.ToString()).ToList();

            // Protectores
            List<string> protectors = _selectedProtectors
               .Select(protector => protector.ToString()).ToList();

            // Protectores (buchungen)
            List<string> bookingsProtectors = _selectedBookingProtectors
               .Select(bookingProtector => bookingProtector.ToString()).ToList();

            // Each selection is passed on as strings produced by the items' ToString. The four
            // lists stay in the same parallel order, so the receiver can pair entries by index.
            _plantsProtectionControlView.FinishPlantsProtectionActivity
                (indicators, bookingsIndicators, protectors, bookingsProtectors);
        }

        /// <summary>
        /// Metodo que captura la peticion de la vista y termina el activity.
        /// </summary>
        void OnCancelRequested()
        {
            // The overload without arguments closes the screen without passing any selection back.
            _plantsProtectionControlView.FinishPlantsProtectionActivity();
        }

        #endregion
    }
}
