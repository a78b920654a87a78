/*
 * Contract for the fertilization screen. The screen raises events when fertilizers are added,
 * picked, removed or deleted, when an amount or total amount is entered or edited, and for next
 * and cancel; amounts travel as strings. The driving code offers the choosable fertilizers, opens
 * the amount dialog, writes amounts back, fills or clears the table, and ends the screen with the
 * chosen Duengemittel list and its matching BuchungDuengemittel list.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Fertilization
{
    public interface IFertilizationView
    {
        event Action<List<int>> FertilizersDeleted;

        event Action NextRequested;

        event Action CancelRequested;

        event Action ButtonAddClicked;

        event Action<Duengemittel> FertilizerSelected;

        event Action<List<int>> FertilizersSelected;

        event Action ButtonRemoveClicked;

        event Action<string> AmountSelected;

        event Action<string> TotalAmountSelected;

        event Action AmountSelectionApproved;

        event Action<int> EditAmountRequested;

        event Action<int> EditTotalAmountRequested;

        event Action<string> AmountEdited;

        event Action<string> TotalAmountEdited;

        void FinishFertilizationActivity(List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> selectedFertilizersAmounts);

        void ShowNoAvailableFertilizersMessage();

        void ShowAllFertilizersSelectedMessage();

        void ShowFertilizersWithoutAmountAddedMessage();

        void ShowFertilizersForSelection(List<Duengemittel> availableFertilizers);

        void ShowAmountDialog();

        void SetAmount(string amount);

        void SetTotalAmount(string totalAmount);

        void HideSoftInputFromWindow();

        /// <summary>
        /// Takes fertilizers and their booking rows as two separate lists, the same pair
        /// FinishFertilizationActivity hands back.
        /// </summary>
        void FillFertilizersTable(List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> bookingFertilizers);

        void ClearFertilizersTable(List<int> selectedPositions);

        void ShowEditAmountMessage();

        void ShowEditTotalAmountMessage();

        void SetEditedAmounts(int editPosition, string amount, string totalAmount);

        void CancelFertilizationActivity();

        void SetArea(string area);
    }
}
