/*
 * Shows the bookings and sets created on the mobile device as an expandable list grouped by day,
 * newest day first, and lets the user open, delete or reopen them. InitializeList reloads both
 * from their repositories. CreateList turns them into two lists built in the same order: _list
 * holds Parent groups for the view, and _items holds the matching ids and kinds. A group and child
 * position from the view therefore indexes both lists. Each delete or update event writes to the
 * repositories and then rebuilds both lists and the view, because positions shift. Opening a set
 * that still has bookings first asks to delete them, and _selectedChild carries that set from the
 * selection to the approval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peltator.Android.Adapter.ExpandableList;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.MibelioHasWorked
{
    public class MibelioHasWorkedPresenter
    {
        public IMibelioHasWorkedView View;

        /// <summary>
        /// Set only by OnChildSelected; it is null until a child has been selected.
        /// </summary>
        private BookingPlanting _selectedChild;
        private List<Buchung> _bookings = new List<Buchung>();
        private List<Parent> _list = new List<Parent>();
        private List<List<BookingPlanting>> _items = new List<List<BookingPlanting>>();
        private List<Satz> _sets = new List<Satz>();

        private IBookingsProtectorsRepository _bookingsProtectorsRepository = new SQLiteBookingsProtectorsRepository();
        private ISaetzeRepository _setsRepository = new SQLitePCLSaetzeRepository();
        private IBookingsRepository _bookingsRepository = new SQLitePCLBuchungenRepository();
        private IKulturartenRepository _culturesRepository = new SQLitePCLKulturartenRepository();

        public MibelioHasWorkedPresenter(IMibelioHasWorkedView view)
        {
            View = view;
        }

        public void Initialize()
        {
            InitializeList();
            View.InitializeAllPlantingAndBookings(_list);
            View.ChildSelected += OnChildSelected;
            View.DeleteAllBookingsOnSetApproved += OnDeleteAllBookingsOnSetApproved;
            View.RemoveChild += OnRemoveChild;
            View.RemoveGroup += OnRemoveGroup;
            View.PlantingAndBookingsUpdated += OnPlantingAndBookingsUpdated;
        }

        private void InitializeList()
        {
            _list = new List<Parent>();
            _items = new List<List<BookingPlanting>>();

            // Sorted newest first; after grouping, this keeps each day's bookings in descending
            // time.
            _bookings = _bookingsRepository.GetAllCreatedOnMobileDevice().OrderByDescending(b => b.Datum).ToList();
            _sets = _setsRepository.MobilErzeugteSaetzeHolen();

            CreateList();
        }

        private void CreateList()
        {
            List<Kulturart> cultures = _culturesRepository.GetAll();
            IEnumerable<BookingPlanting> bookingItems = _bookings.Select(booking =>
            {
                // First throws if no culture has the booking's KulturartId. The lookup runs
                // lazily, when the items are grouped.
                string culture = cultures.Where((cu) => cu.Id == booking.KulturartId).First().Bezeichnung
                                 + " - " + booking.Datum.ToShortTimeString();

                var types = new List<string>();

                if (booking.IstBodenmassnahme)
                {
                    types.Add("B");
                }

                if (booking.IstDuengung)
                {
                    types.Add("D");
                }

                if (booking.IstPflanzenschutz)
                {
                    types.Add("P");
                }

                if (booking.IstErnte)
                {
                    types.Add("E");
                }

                // Example: IstDuengung and IstErnte both true give "D / E". With no flags set, the
                // part after "|" is empty.
                string typeString = string.Join(" / ", types);

                string displayName = culture + "|" + typeString;
                
                return new BookingPlanting
                {
                    Date = booking.Datum.Date,
                    DisplayName = displayName,
                    IsBooking = true,
                    Id = booking.Id
                };
            });

            IEnumerable<BookingPlanting> setItems = _sets.Select(set =>
            {
                string setString = set.Bezeichnung + " - " + set.Zeitstempel.ToShortTimeString() + " | S";
                return new BookingPlanting
                {
                    // Grouped by day, as the bookings are, not by date and time.
                    Date = set.Zeitstempel.Date,
                    DisplayName = setString,
                    IsBooking = false,
                    Id = set.Id
                };
            });

            var dict = new Dictionary<DateTime, List<BookingPlanting>>();

            // Bookings come before sets in the concatenation, so within a day the bookings are
            // listed first, then the sets. Only the day part of each date serves as the key.
            foreach (IGrouping<DateTime, BookingPlanting> dayGroup in bookingItems.Concat(setItems).GroupBy(item => item.Date))
            {
                if (dict.ContainsKey(dayGroup.Key))
                {
                    dict[dayGroup.Key].AddRange(dayGroup.ToList());
                }
                else
                {
                    dict.Add(dayGroup.Key, dayGroup.ToList());
                }
            }

            // Days run newest first, and _list and _items are appended together so their indexes
            // match.
            foreach (var groupList in dict.OrderByDescending(pair => pair.Key).ToList())
            {
                var parent = new Parent();
                parent.Title = groupList.Key.ToShortDateString();

                List<object> children = groupList.Value.Select(bookingPlanting => new BookingPlantingDisplayName
                {
                    DisplayName = bookingPlanting.DisplayName
                }).Cast<object>().ToList();

                parent.ListChildren.AddRange(children);

                _list.Add(parent);
                _items.Add(groupList.Value);
            }
        }

        private void OnChildSelected(int groupPosition, int childPosition)
        {
            // Stored so OnDeleteAllBookingsOnSetApproved knows which set to act on.
            _selectedChild = _items[groupPosition][childPosition];

            if (_selectedChild.IsBooking)
            {
                View.StartMibelioIsWorkingView(_selectedChild.Id);
            }
            else
            {
                var bookingIds = _bookingsRepository.GetAllBySetId(_selectedChild.Id).Select((booking) => booking.Id);
                // A set with bookings needs confirmation before it can be reopened; a set without
                // bookings opens directly.
                bool bookingsAssignedToSet = bookingIds.Any();
                
                if (bookingsAssignedToSet)
                {
                    View.ShowDeleteAllBookingsOnSetMessage();
                }
                else
                {
                    View.StartMibelioIsPlantingActivity(_selectedChild.Id);
                }
            }
        }

        private void OnDeleteAllBookingsOnSetApproved()
        {
            IKomplettBuchungenRepository repository = new SQLitePCLKomplettBuchungenRepository();
            // Queries the set's bookings again at approval time instead of reusing the ones
            // counted at selection.
            IEnumerable<int> bookingIds = _bookingsRepository.GetAllBySetId(_selectedChild.Id).Select((booking) => booking.Id);

            foreach (int bookingId in bookingIds)
            {
                repository.KomplettBuchungLoeschen(bookingId);   
            }

            // Opens the set only after its bookings are deleted.
            View.StartMibelioIsPlantingActivity(_selectedChild.Id);
        }

        private void OnPlantingAndBookingsUpdated()
        {
            InitializeList();
            View.InitializeAllPlantingAndBookings(_list);
        }

        private void OnRemoveChild(int groupPosition, int childPosition)
        {
            BookingPlanting child = _items[groupPosition][childPosition];

            RemoveChild(child);
            
            // The list is rebuilt from the repositories so later positions match what the view
            // shows.
            InitializeList();
            View.InitializeAllPlantingAndBookings(_list);
        }

        private void OnRemoveGroup(int groupPosition)
        {
            // Every entry of the day is deleted before the single rebuild.
            foreach (BookingPlanting child in _items[groupPosition])
            {
                RemoveChild(child);
            }

            InitializeList();
            View.InitializeAllPlantingAndBookings(_list);
        }

        private void RemoveChild(BookingPlanting child)
        {
            IKomplettBuchungenRepository kompletteBuchungenRepository = new SQLitePCLKomplettBuchungenRepository();

            if (child.IsBooking)
            {
                kompletteBuchungenRepository.KomplettBuchungLoeschen(child.Id);
            }
            else
            {
                // A set's bookings are deleted before the planting itself is removed.
                IEnumerable<int> bookingIds = _bookingsRepository.GetAllBySetId(child.Id).Select((booking) => booking.Id);
                foreach (int bookingId in bookingIds)
                {
                    kompletteBuchungenRepository.KomplettBuchungLoeschen(bookingId);
                }

                IKomplettPflanzungenRepository pflanzungenRepository = new SQLitePCLPflanzungenRepository();
                pflanzungenRepository.KomplettPflanzungLoeschen(child.Id);
            }
        }

        /// <summary>
        /// Backing record for one list row. Id refers to a booking when IsBooking is true and to a
        /// set otherwise, and Date holds only the day used for grouping.
        /// </summary>
        private class BookingPlanting
        {
            public int Id;
            public string DisplayName;
            public DateTime Date;
            public bool IsBooking;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so instances can be handed to Android code. ToString
        /// returns DisplayName, so anything that renders the child by its string shows that text.
        /// </summary>
        private class BookingPlantingDisplayName : Java.Lang.Object
        {
            public string DisplayName;

            public override string ToString()
            {
                return DisplayName;
            }
        }
    }
}
