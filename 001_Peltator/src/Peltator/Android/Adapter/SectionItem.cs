/*
 * Builds a section row as a full-width list cell holding the platform's one-line list item layout,
 * showing the given text and storing it for Text. Only the text constructor fills the row; the
 * other two leave Text null and the row empty.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Peltator.Android.Adapter
{
    class SectionItem : SectionAdapterItem
    {
        public SectionItem(Context context, string text) : base(context)
        {
            InitItem(text);
        }

        public SectionItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public SectionItem(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        private void InitItem(string text)
        {
            Text = text;
            LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Inflating with this as root adds the layout's views as children, so the lookup on
            // the next line finds its text view.
            LayoutInflater.FromContext(Context).Inflate(global::Android.Resource.Layout.SimpleListItem1, this);
            FindViewById<TextView>(global::Android.Resource.Id.Text1).Text = text;
        }

        private string _text;
        public override string Text
        {
            get
            {
                return _text;
            }
            protected set
            {
                _text = value;
            }
        }
    }
}
