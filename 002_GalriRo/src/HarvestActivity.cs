/*
 * Lets the user enter the yield per hectare and hands it back to the calling activity. The
 * starting value comes from the "profitPerHa" extra and goes to the presenter before Initialize.
 * Typed text is passed to the presenter through ProfitProHaChanged, on the keyboard's Done key or
 * on Weiter. The presenter answers with ShowDecimalNumberAlert or ApproveValidation.
 * FinishHarvestActivity returns the value with Result.Ok; CancelHarvestActivity returns
 * Result.Canceled.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using GalriRo.Harvest;
using Android.Text;

namespace GalriRo
{
	[Activity(Label="Ernteerfassung", Theme="@android:style/Theme.Holo.Light", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape)]
    public class HarvestActivity : Activity, IHarvestView
	{
        #region Declares

        EditText _editTextHarvestProfitPerHa;

		HarvestPresenter _harvestPresenter;

		/// <summary>
		/// Cleared before ProfitProHaChanged is raised from Weiter and read right after. This
		/// relies on ShowDecimalNumberAlert being called before that event returns.
		/// </summary>
		bool _profitInvalid;

		#endregion

		#region Overrides of View

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
            SetContentView(Resource.Layout.ErnteErfassen);

            var nextButton = FindViewById<Button>(Resource.Id.ernteErfassen_WeiterButton);
            nextButton.Click += OnButtonNextClick;

            var backButton = FindViewById<Button>(Resource.Id.ernteErfassen_Zurueck);
            backButton.Click += OnButtonBackClick;

            _editTextHarvestProfitPerHa = FindViewById<EditText>(Resource.Id.ernteErfassen_ErtragProHaInputEditText);
            _editTextHarvestProfitPerHa.EditorAction += OnEditTextHarvestProfitPerHaEditorAction;

			// 0 is used when the caller passed no extra.
			var profitPerHa = this.Intent.GetFloatExtra ("profitPerHa", 0f);
            _harvestPresenter = new HarvestPresenter(this);
			_harvestPresenter.ProfitPerHa = profitPerHa;
            _harvestPresenter.Initialize();
		}

		#endregion

		#region Implementation of IHarvestView

		/// <summary>
		/// These events are raised without null checks, so handlers must be attached before the
		/// first click or Done key.
		/// </summary>
		public event Action CancelRequested;
		public event Action NextRequested;
		public event Action<string> ProfitProHaChanged;

		public void ShowDecimalNumberAlert()
		{
			_profitInvalid = true;
			var dialog = new AlertDialog.Builder(this);
			dialog.SetTitle("Ungültige Eingabe");
			dialog.SetMessage("Überprüfen Sie bitte Ihre Eingabe!");
			dialog.SetPositiveButton(Android.Resource.String.Ok, (s, args) => { });
			// Shown through RunOnUiThread, so this may be called from any thread.
			RunOnUiThread(() => dialog.Show());
		}

		public void SetProfitProHa(string profitProHa)
		{
			_editTextHarvestProfitPerHa.Text = profitProHa;
		}

		public void FinishHarvestActivity(float profitPerHa)
		{
			var intent = new Intent();
            // The caller reads the accepted value from the "profitPerHa" extra.
            intent.PutExtra("profitPerHa", profitPerHa);
            SetResult(Result.Ok, intent);
            Finish();
		}

		public void CancelHarvestActivity()
		{
            var intent = new Intent();
            SetResult(Result.Canceled, intent);
            Finish();
		}

		#endregion

		#region Events

		void OnButtonNextClick(object sender, EventArgs eventArgs)
		{
			// A yield typed without the keyboard's Done key is checked here as well, else Weiter
			// would drop it; an invalid one shows the alert and the screen stays.
			if (!string.IsNullOrEmpty(_editTextHarvestProfitPerHa.Text))
			{
				_profitInvalid = false;
				ProfitProHaChanged(_editTextHarvestProfitPerHa.Text);
				if (_profitInvalid)
					return;
			}
			NextRequested();
		}

		void OnButtonBackClick(object sender, EventArgs e)
		{
			CancelRequested();
		}

		void OnEditTextHarvestProfitPerHaEditorAction(object sender, TextView.EditorActionEventArgs e)
		{
            // Only the Done action sends the text for checking; other editor actions are ignored.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                ProfitProHaChanged(_editTextHarvestProfitPerHa.Text);
            }
		}

		#endregion

		#region Public interface

		public void ApproveValidation()
		{
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            // NotAlways hides the keyboard unless it was forced open.
            inputMethodManager.HideSoftInputFromWindow(_editTextHarvestProfitPerHa.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
		}

		#endregion
    }
}
