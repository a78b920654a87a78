/*
 * Lists plantings and their bookings as an expandable list of groups and children, with a
 * presenter that drives the list through the IMibelioHasWorkedView events. A tap on a child
 * reports its group and child position. A long press opens a context menu whose single entry
 * deletes either that child or the whole group. Starting the planting or booking screen and coming
 * back from it makes the presenter reload the data.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Peltator.Android;
using Peltator.Android.Adapter.ExpandableList;
using System.Collections.Generic;
using GalriRo.Adapter;
using Android.Views;
using GalriRo.MibelioHasWorked;
using Android.Content.PM;

namespace GalriRo
{
    /// <summary>
    /// Orientation and keyboard changes do not restart the activity, so the presenter and list
    /// adapter made in OnCreate survive them.
    /// </summary>
    [Activity(
        Theme = "@android:style/Theme.Holo.Light",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden,
        LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape,
        Label = "@string/BuchungsUeber_Titel"
    )]
    public class MibelioHatGearbeitetView : ExpandableListActivity, IMibelioHasWorkedView
    {
        private MibelioHasWorkedPresenter _mibelioHasWorkedPresenter;

        #region IMibelioHasWorkedView events
        public event System.Action<int, int> ChildSelected;

        public event System.Action DeleteAllBookingsOnSetApproved;

        public event System.Action PlantingAndBookingsUpdated;

        public event System.Action<int, int> RemoveChild;

        public event System.Action<int> RemoveGroup;
        #endregion

        /// <summary>
        /// Replacing the adapter rebuilds the whole list, so the presenter passes the complete
        /// group list each time.
        /// </summary>
        public void InitializeAllPlantingAndBookings(List<Parent> list)
        {
            SetListAdapter(new CustomExpandableListAdapter(this, list));
        }

        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            base.OnCreateContextMenu(menu, v, menuInfo);

            menu.SetHeaderTitle(Resource.String.Option_Start);
            menu.SetHeaderIcon(Android.Resource.Drawable.IcMenuInfoDetails);
            menu.Add(0, Resource.Id.menu_deleteGroup, 1, Resource.String.AnzeigeBuchung_Option_MarkiertesLoechen);
        }

        /// <summary>
        /// The packed position holds the type, group and child of the long-pressed row. For a group
        /// row the child position does not apply, so only the group is used there.
        /// </summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            var info = item.MenuInfo as ExpandableListView.ExpandableListContextMenuInfo;
            var type = ExpandableListView.GetPackedPositionType(info.PackedPosition);
            var groupPosition = ExpandableListView.GetPackedPositionGroup(info.PackedPosition);
            var childPosition = ExpandableListView.GetPackedPositionChild(info.PackedPosition);

            switch (item.ItemId)
            {
                case Resource.Id.menu_deleteGroup:

                    if(type == Android.Widget.PackedPositionType.Child)
                    {
                        RemoveChild(groupPosition, childPosition);
                        break;
                    }

                    if(type == Android.Widget.PackedPositionType.Group)
                    {
                        RemoveGroup(groupPosition);
                        break;
                    }

                    break;

                default:
                    // Other menu items return false, so Android keeps handling them as usual.
                    return false;
            }

            return true;
        }

        public void ShowDeleteAllBookingsOnSetMessage()
        {
            var messageBox = new MessageBox(
                this,
                // MessageBox takes the message before the title.
                GetString(Resource.String.MsgBoxAender_Text),
                GetString(Resource.String.MsgBoxAender_Titel),
                MessageBoxButton.YesNo
            );

            // Only Yes passes the approval to the presenter; any other answer leaves the bookings
            // unchanged.
            messageBox.OnButtonClick += (sender, result) =>
            {
                if(result != MessageBoxResult.Yes)
                {
                    return;
                }

                DeleteAllBookingsOnSetApproved();
            };
        }

        public void StartMibelioIsPlantingActivity(int setId)
        {
            var intent = new Intent(this, typeof(MibelioIsPlantingActivity));
            //Instead of a big object, I send the setId as an integer, just enough for my needs.
            intent.PutExtra("SetId", setId);

            // Both screens use request code 0, so OnActivityResult cannot tell which one returned.
            StartActivityForResult(intent, 0);
        }

        public void StartMibelioIsWorkingView(int bookingId)
        {
            var intent = new Intent(this, typeof(MibelioIsWorkingView));
            //Instead of a big object, I send the BookingId as an integer, just enough for my needs.
            intent.PutExtra("BookingId", bookingId);

            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Ignores the request code, the result and the data, so the presenter reloads even after a
        /// cancel.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            PlantingAndBookingsUpdated();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ExpandableListView.ChildClick += OnChildClick;
            RegisterForContextMenu(ExpandableListView);

            _mibelioHasWorkedPresenter = new MibelioHasWorkedPresenter(this);
            _mibelioHasWorkedPresenter.Initialize();
        }

        private void OnChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            ChildSelected(
                e.GroupPosition, e.ChildPosition
            );
        }
    }
}
