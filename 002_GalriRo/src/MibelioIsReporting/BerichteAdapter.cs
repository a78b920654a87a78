/*
 * Feeds a list of Bericht rows to an Android list view. Count and GetItemId read the stored list
 * directly, and GetView fills one entry layout per position with the row's eight text fields.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;


namespace GalriRo.MibelioIsReporting
{
	public class BerichteAdapter : BaseAdapter
	{
		private List<Bericht> _berichte = new List<Bericht>();
		private Activity _activity;

		public BerichteAdapter(Activity activity, List<Bericht> berichte)
		{
			_activity = activity;
			// The caller's list is stored itself, not copied, so Count and GetView see later
			// changes to it.
			_berichte = berichte;
		}

		public override int Count
		{
			get { return _berichte.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			// Item ids are the rows' own Id values rather than positions.
			return _berichte[position].Id;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled view is reused as it is and only its texts are overwritten; a new one is
			// inflated against the parent without being attached to it.
			View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ExportedFilesView_ListView_Entry, parent, false);
			TextView txtKulturart = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_kulturArt);
			TextView txtQSGroesse = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_qsGroesse);
			TextView txtQSNummer = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_qsNummer);
			TextView txtParzelle = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_parzelle);
			TextView txtSatzbez = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_satzbez);
			TextView txtSorte = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_sorte);
			TextView txtGueltigVon = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_gueltigVonDatum);
			TextView txtGueltigBis = view.FindViewById<TextView>(Resource.Id.txt_exportedFiles_listView_gueltigBisDatum);

			txtKulturart.Text = _berichte[position].KulturArt;
			txtQSGroesse.Text = _berichte[position].QSGroesse;
			txtParzelle.Text = _berichte[position].Parzellenname;
			txtQSNummer.Text = _berichte[position].QSNummer;
			txtSatzbez.Text = _berichte[position].Satzbezeichnung;
			txtSorte.Text = _berichte[position].Sorte;
			txtGueltigVon.Text = _berichte[position].GueltigVon;
			txtGueltigBis.Text = _berichte[position].GueltigBis;
			return view;
		}
	} // End of class BerichteAdapter
} // End of namespace GalriRo.MibelioIsReporting
