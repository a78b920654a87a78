/*
 * Contract for a report list. The screen raises an event with a long report id when one is chosen,
 * one when a report could not be shown, one to request downloading, and one sort request per
 * column; the driving code fills the list, shows a report by file name and displays messages.
 */
using System;
using System.Collections.Generic;

namespace GalriRo.MibelioIsReporting
{
    public interface IMibelioIsReportingReportListView
    {
        event Action<long> BerichtGewaehlt;
        event Action BerichtKonnteNichtAngezeigtWerden;
        event Action BerichteHerunterladenAngefordert;
        event Action BerichteNachKulturartSortierenAngefordert;
        event Action BerichteNachQSGroesseSortierenAngefordert;
        event Action BerichteNachParzellennameSortierenAngefordert;
        event Action BerichteNachQSNummerSortierenAngefordert;
        event Action BerichteNachSatzbezeichnungSortierenAngefordert;
        event Action BerichteNachSorteSortierenAngefordert;
        event Action BerichteNachGueltigVonSortierenAngefordert;
        event Action BerichteNachGueltigBisSortierenAngefordert;

        void InitializeReports(List<Bericht> reports);

        void ShowReport(string filename);

        void MeldungAnzeigen(string meldung);
    }

    /// <summary>
    /// Sort keys, one for each sort-request event of the list view above.
    /// </summary>
    public enum BerichtSortierungsart
    {
        KulturArt,
        QSGroesse,
        Parzellenname,
        QSNummer,
        Satzbezeichnung,
        Sorte,
        GueltigVon,
        GueltigBis
    }
}
