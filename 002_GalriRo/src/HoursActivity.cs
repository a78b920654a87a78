using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Widget;
using Peltator.Android;

namespace GalriRo
{
    /// <summary>
    /// The hours screen that EmployeesActivity and MachinesActivity share (layout
    /// MitarbeiterMaschine): a table of the chosen entries with their hours, add, remove, hours
    /// for all, cancel and next. A tap on an hours cell edits that row's hours; a tap elsewhere on
    /// a row selects it for removal.
    /// </summary>
    public abstract class HoursActivity<T> : Activity
    {
        /// <summary>
        /// Hours are written with '.' as GlobalSettings.NumberFormat reads them, e.g. "8" or "7.5".
        /// </summary>
        private static readonly Regex HourFormat = new Regex(@"^\d+([.]\d+)?$");

        private peltator.custom.layout.TableLayoutEx _tableLayout;
        private Button _buttonNext;

        public event Action<int> EditClicked;
        public event Action EditAllClicked;
        public event Action<string> HoursAssigned;
        public event Action<string> AllHoursAssigned;
        public event Action ButtonAddClicked;
        public event Action NextRequested;
        public event Action CancelRequested;

        protected event Action<T> EntrySelected;
        protected event Action<List<int>> EntriesDeleted;

        /// <summary>
        /// Shows the layout with the subclass's column title and add / remove labels.
        /// </summary>
        protected void ShowHoursLayout(int tableTitle, int addText, int removeText)
        {
            SetContentView(Resource.Layout.MitarbeiterMaschine);

            var columnName = FindViewById<TextView>(Resource.Id.col1);
            columnName.Text = GetString(tableTitle);
            columnName.SetWidth(320);
            FindViewById<TextView>(Resource.Id.col2).SetWidth(160);

            _tableLayout = FindViewById<peltator.custom.layout.TableLayoutEx>(Resource.Id.TableLayoutEx1);
            _tableLayout.TextSize = GlobalSettings.Instance.TextAppearanceLarge;
            _tableLayout.ColumnWidths = new int[] { 320, 160 };
            _tableLayout.CellClick += (s, e) => EditClicked(e.Row);

            var buttonAdd = FindViewById<Button>(Resource.Id.btnHinzu);
            buttonAdd.Text = GetString(addText);
            buttonAdd.Click += (s, e) => ButtonAddClicked();
            var buttonRemove = FindViewById<Button>(Resource.Id.btnEntf);
            buttonRemove.Text = GetString(removeText);
            buttonRemove.Click += (s, e) => EntriesDeleted(_tableLayout.GetSelectedRowIds().ToList());
            FindViewById<Button>(Resource.Id.btnEditAll).Click += (s, e) => EditAllClicked();

            FindViewById<Button>(Resource.Id.btnBack).Click += (s, e) => CancelRequested();
            _buttonNext = FindViewById<Button>(Resource.Id.btnNext);
            _buttonNext.Click += (s, e) => NextRequested();
        }

        protected void AddRow(string name, string hours)
        {
            _tableLayout.AddRow(new string[] { name, hours }, null, new bool[] { false, true });
        }

        protected void DeleteRow(int position)
        {
            _tableLayout.DeleteRow(position);
        }

        /// <summary>
        /// A multiple choice of the entries not chosen yet; OK raises EntrySelected for each ticked
        /// one, in list order.
        /// </summary>
        protected void ShowForSelection(List<T> entries, Func<T, string> name, int title)
        {
            new AlertDialog.Builder(this)
                .SetTitle(title)
                .SetMultiChoiceItems(entries.Select(name).ToArray(), null, delegate { })
                .SetPositiveButton(Android.Resource.String.Ok, (s, args) =>
                {
                    var checkedPositions = ((AlertDialog)s).ListView.CheckedItemPositions;
                    for (int i = 0; i < entries.Count; i++)
                    {
                        if (checkedPositions.Get(i))
                        {
                            EntrySelected(entries[i]);
                        }
                    }
                })
                .SetNegativeButton(Android.Resource.String.Cancel, delegate { })
                .Show();
        }

        protected void ShowMessage(int message)
        {
            new AlertDialog.Builder(this)
                .SetMessage(message)
                .SetPositiveButton(Android.Resource.String.Ok, delegate { })
                .Show();
        }

        /// <summary>
        /// Returns the entries and their hours, paired by index, under the keys the caller reads.
        /// </summary>
        protected void FinishWith(string entriesKey, List<string> entries, string hoursKey, List<string> hours)
        {
            var intent = new Intent();
            intent.PutStringArrayListExtra(entriesKey, entries);
            intent.PutStringArrayListExtra(hoursKey, hours);
            SetResult(Result.Ok, intent);
            Finish();
        }

        public void SetHours(int position, string hours)
        {
            _tableLayout.SetValue(position, 1, hours);
        }

        public void SetAllHours(string hours)
        {
            for (int row = 0; row < _tableLayout.ChildCount; row++)
            {
                _tableLayout.SetValue(row, 1, hours);
            }
        }

        public void EnableNextButton()
        {
            _buttonNext.Enabled = true;
        }

        public void DisableNextButton()
        {
            _buttonNext.Enabled = false;
        }

        public void ShowEditMessage()
        {
            ShowHoursMessage(hours => HoursAssigned(hours));
        }

        public void ShowEditAllMessage()
        {
            ShowHoursMessage(hours => AllHoursAssigned(hours));
        }

        /// <summary>
        /// Asks for hours; a value that is no number of hours is warned about and not assigned.
        /// </summary>
        private void ShowHoursMessage(Action<string> assign)
        {
            var messageBox = new EditMessageBox(this, GetString(Resource.String.Hours), GetString(Resource.String.zeit_bearbeiten), MessageBoxButton.OkCancel, InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);
            messageBox.OnButtonClick += (s, result) =>
            {
                if (result.Result != MessageBoxResult.Ok)
                {
                    return;
                }
                if (HourFormat.IsMatch(result.Msg))
                {
                    assign(result.Msg);
                }
                else
                {
                    ShowMessage(Resource.String.dialog_warning_messageInvalidHourFormat);
                }
            };
        }

        /// <summary>
        /// Asks first; yes leaves the screen without a result.
        /// </summary>
        public void ShowCancelMessage()
        {
            new AlertDialog.Builder(this)
                .SetMessage(Resource.String.abbruch)
                .SetPositiveButton(Android.Resource.String.Yes, (s, e) =>
                {
                    SetResult(Result.Canceled);
                    Finish();
                })
                .SetNegativeButton(Android.Resource.String.No, delegate { })
                .Show();
        }
    }
}
