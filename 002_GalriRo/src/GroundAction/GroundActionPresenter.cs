/*
 * Holds the work width, work depth and area for a ground action screen and shows the stored values
 * when the screen opens. It keeps the latest valid typed numbers until the user moves on, when
 * they are handed back to the view.
 */
using System;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.GroundAction
{
    public class GroundActionPresenter
    {
        public IGroundActionView View { get; set; }

        float _workWidth;
        float _workDepth;
        float _area;

        public float WorkWidth
        {
            get { return _workWidth; }
            set { _workWidth = value; }
        }

        public float WorkDepth
        {
            get { return _workDepth; }
            set { _workDepth = value; }
        }

        public float Area
        {
            get { return _area; }
            set { _area = value; }
        }

        IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;


        public GroundActionPresenter(IGroundActionView view)
        {
            View = view;
        }

        public void Initialize()
        {
            // Zero or negative values are not shown, so the field stays empty instead of
            // displaying 0; the area is always shown.
            if (_workDepth > 0)
                View.SetWorkDepth(_workDepth.ToString(_numberFormat));

            if (_workWidth > 0)
                View.SetWorkWidth(_workWidth.ToString(_numberFormat));

            View.SetArea(_area.ToString(_numberFormat));

            View.CancelRequested += OnCancelRequested;
            View.NextRequested += OnNextRequested;

            View.WorkDepthChanged += OnWorkDepthChanged;
            View.WorkWidthChanged += OnWorkWidthChanged;
        }

        void OnWorkWidthChanged(string workWidth)
        {
            // Empty input or a lone dot is ignored and the last parsed width stays, so clearing
            // the field does not reset the value to zero.
            if (string.IsNullOrEmpty(workWidth) || ( workWidth.Length.Equals(1) && workWidth[0].Equals('.')) )
                return;

            // The field holds '.' decimals (DigitsPrecisionInputFilter), read with NumberFormat.
            _workWidth = float.Parse(workWidth, _numberFormat);
        }


        void OnWorkDepthChanged(string workDepth)
        {
            if (string.IsNullOrEmpty(workDepth) || (workDepth.Length.Equals(1) && workDepth[0].Equals('.')))
                return;

            _workDepth = float.Parse(workDepth, _numberFormat);
        }


        private void OnNextRequested()
        {
            // Passes the last parsed width and depth; the area is not passed back.
            View.FinishGroundActionActivity(_workWidth, _workDepth);
        }

        private void OnCancelRequested()
        {
            View.CancelGroundActionActivity();
        }
    }
}
