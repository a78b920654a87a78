/*
 * Contract for an expandable list of plantings and bookings: events carry group and child
 * positions, and the view opens the planting screen by set id or the working screen by booking id.
 */
using System;
using System.Collections.Generic;
using Peltator.Android.Adapter.ExpandableList;

namespace GalriRo.MibelioHasWorked
{
    public interface IMibelioHasWorkedView
    {
        event Action<int, int> ChildSelected;

        event Action<int, int> RemoveChild;

        event Action PlantingAndBookingsUpdated;

        event Action<int> RemoveGroup;

        event Action DeleteAllBookingsOnSetApproved;

        void InitializeAllPlantingAndBookings(List<Parent> list);

        void ShowDeleteAllBookingsOnSetMessage();

        void StartMibelioIsPlantingActivity(int setId);

        void StartMibelioIsWorkingView(int bookingId);
    }
}
