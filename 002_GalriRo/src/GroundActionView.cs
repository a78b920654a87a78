/*
 * Shows an Android screen for editing a work width and work depth beside a read-only area.
 * OnCreate reads the three starting values from the launching Intent, hands them to a
 * GroundActionPresenter and calls Initialize. From then on, the activity forwards button taps and
 * user edits as events and shows whatever the presenter pushes back through the Set methods. Text
 * written by those Set methods is marked with a tag so that the resulting TextChanged is not
 * reported back as a user edit. FinishGroundActionActivity returns the final values to the caller.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

using GalriRo.GroundAction;
using GalriRo.InputFilter;

namespace GalriRo
{
    [Activity(Label = "@string/Bodenkultur", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class GroundActionView : Activity, IGroundActionView
    {
        #region variables

        /// <summary>
        /// Any non-null Tag on an edit field means the next text change came from code; the
        /// handlers only test for null, so the string's content does not matter.
        /// </summary>
        private readonly String DontPropagateChangingTag = "DontPropagateChanging";

        private EditText _editTextWorkDepth;
        private EditText _editTextWorkWidth;
        private TextView _textViewArea;
        private GroundActionPresenter _groundActionPresenter;
        #endregion variables

        #region events

        public event Action CancelRequested;

        public event Action NextRequested;

        public event Action<String> WorkDepthChanged;

        public event Action<String> WorkWidthChanged;

        #endregion events

        #region constructors

        public GroundActionView()
        {
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Sends both values back under the keys "workWidth" and "workDepth" with an Ok result,
        /// then closes the activity.
        /// </summary>
        public void FinishGroundActionActivity(Single workWidth, Single workDepth)
        {
            Intent intent = new Intent();
            intent.PutExtra("workWidth", workWidth);
            intent.PutExtra("workDepth", workDepth);

            SetResult(Android.App.Result.Ok, intent);
            Finish();
        }

        public void SetArea(String area)
        {
            _textViewArea.Text = area;
        }

        /// <summary>
        /// Tags the field before writing so the TextChanged raised by this assignment is swallowed
        /// once instead of echoing WorkDepthChanged back to the presenter.
        /// </summary>
        public void SetWorkDepth(String workDepth)
        {
            _editTextWorkDepth.Tag = DontPropagateChangingTag;
            _editTextWorkDepth.Text = workDepth;
        }

        public void SetWorkWidth(String workWidth)
        {
            _editTextWorkWidth.Tag = DontPropagateChangingTag;
            _editTextWorkWidth.Text = workWidth;
        }

        #endregion methods

        #region protected methods

        public void CancelGroundActionActivity()
        {
            SetResult(global::Android.App.Result.Canceled);
            Finish();
        }
  
        /// <summary>
        /// Missing extras default to 0. FindViewsById must run before the presenter is built,
        /// because SetArea, SetWorkDepth and SetWorkWidth write straight to the fields it fills.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.BenBo_Mask);

            FindViewsById();
            var workWidth = Intent.GetFloatExtra("workWidth", 0);
            var workDepth = Intent.GetFloatExtra("workDepth", 0);
            var area = Intent.GetFloatExtra("area", 0);

            _groundActionPresenter = new GroundActionPresenter(this);
            _groundActionPresenter.WorkDepth = workDepth;
            _groundActionPresenter.WorkWidth = workWidth;
            _groundActionPresenter.Area = area;
            _groundActionPresenter.Initialize();
        }

        #endregion protected methods

        #region private methods

        private void FindViewsById()
        {
            var buttonCancel = FindViewById<Button>(Resource.Id.templateFooterBtn_Zurueck);
            buttonCancel.Click += OnButtonCancelClick;

            var buttonNext = FindViewById<Button>(Resource.Id.templateFooterBtn_Weiter);
            buttonNext.Click += OnButtonNextClick;

            _textViewArea = FindViewById<TextView>(Resource.Id.templateHeader_Flaeche);

            _editTextWorkWidth = FindViewById<EditText>(Resource.Id.editText_LEGoerateArbeitsbreite);
            _editTextWorkWidth.TextChanged += OnEditTextWorkWidthTextChanged;

            _editTextWorkDepth = FindViewById<EditText>(Resource.Id.EditText_LEArbeitstiefe);
            _editTextWorkDepth.TextChanged += OnEditTextWorkDepthTextChanged;

            // Both fields get the same filter chain. The Android length filter caps input at six
            // characters, so "100.00" fits but "100.000" does not.
            _editTextWorkWidth.SetFilters(new IInputFilter[] { new MinMaxInputFilter(0, 100), new DigitsPrecisionInputFilter(), new InputFilterLengthFilter(6) });
            _editTextWorkDepth.SetFilters(new IInputFilter[] { new MinMaxInputFilter(0, 100), new DigitsPrecisionInputFilter(), new InputFilterLengthFilter(6) });
        }

        private void OnButtonCancelClick(Object sender, System.EventArgs e)
        {
            CancelRequested();
        }

        private void OnButtonNextClick(Object sender, System.EventArgs e)
        {
            NextRequested();
        }

        /// <summary>
        /// Empty text is never forwarded. A tagged change clears the tag and returns, so only the
        /// first change after SetWorkDepth is skipped and the next edit by the user is reported.
        /// </summary>
        private void OnEditTextWorkDepthTextChanged(Object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(_editTextWorkDepth.Text)) return;

            if (_editTextWorkDepth.Tag != null)
            {
                _editTextWorkDepth.Tag = null;
                return;
            }

            WorkDepthChanged(_editTextWorkDepth.Text);
        }

        private void OnEditTextWorkWidthTextChanged(Object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(_editTextWorkWidth.Text)) return;

            // Same one-shot suppression as the depth handler, keyed on the tag set by
            // SetWorkWidth.
            if (_editTextWorkWidth.Tag != null)
            {
                _editTextWorkWidth.Tag = null;
                return;
            }

            WorkWidthChanged(_editTextWorkWidth.Text);
        }

        #endregion private methods
    }
}
