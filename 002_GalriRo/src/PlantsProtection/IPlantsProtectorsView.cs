/*
 * Contract for the protector table in plant protection. The screen reports a chosen
 * Pflanzenschutzmittel, add and remove clicks, deletions by positions, and amount or total edits
 * as text. The driving code lists protectors to choose from, opens the amount dialog, adds,
 * removes or updates rows by position, and can fill the table from several names sharing one
 * amount and one total.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.PlantsProtection
{
    public interface IPlantsProtectorsView
    {
        event Action<Pflanzenschutzmittel> ProtectorSelected;

        event Action ButtonAddProtectorClicked;

        event Action<int> EditProtectorAmountClicked;

        event Action<int> EditProtectorTotalAmountClicked;

        event Action<string> ProtectorAmountChanged;

        event Action<string> ProtectorTotalAmountChanged;

        event Action<List<int>> ProtectorsDeleted;

        event Action ButtonRemoveProtectorClicked;

        void AddProtector(string name, string amount, string totalAmount);

        void ShowProtectorAmountDialog();

        void FillProtectorsTable(List<string> protectors, string amount, string totalAmount);

        void RemoveProtector(int position);

        void ShowEditProtectorAmountMessage();

        void ShowEditProtectorTotalAmountMessage();

        void SetProtectorAmount(int position, string amount);

        void SetProtectorTotalAmount(int position, string totalAmount);

        void ShowProtectors(List<Pflanzenschutzmittel> protectors);
    }
}
