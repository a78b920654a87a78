/*
 * Flattens sections into one list of rows: for each section a non-clickable header row, then one
 * row per entry, all built once in the constructor and returned as they are by GetView. Each entry
 * row keeps its dictionary key in Tag, which GetItem hands back so a caller can tell which entry a
 * row stands for. SectionHeader draws its title as a text view with a light gray background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Runtime;

namespace Peltator.Android.Adapter
{
    public class SectionAdapter : BaseAdapter
    {
        private Context m_Context;
        private SectionAdapterItem[] m_Items;

        internal SectionAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public SectionAdapter(Context context, IDictionary<string, IDictionary<Java.Lang.Object, string>> items)
        {
            m_Context = context;
            // One slot per entry plus one header per section; sections of 2 and 3 entries give 5 +
            // 2 = 7 rows, with headers at 0 and 3 and entries at 1–2 and 4–6, in the dictionary's
            // enumeration order.
            m_Items = new SectionAdapterItem[items.Sum(r => r.Value.Count) + items.Count];

            int index = 0;
            foreach (KeyValuePair<string, IDictionary<Java.Lang.Object, string>> section in items)
            {
                m_Items[index] = new SectionHeader(context, section.Key);
                m_Items[index].Clickable = false;
                index++;

                foreach (KeyValuePair<Java.Lang.Object, string> entry in section.Value)
                {
                    m_Items[index] = new SectionItem(context, entry.Value);
                    m_Items[index].Tag = entry.Key;
                    index++;
                }
            }
        }

        public int ItemCount
        {
            get { return m_Items.Length; }
        }

        public override int Count
        {
            get { return m_Items.Length; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // For a header position this returns the header's Tag, which this constructor never
            // sets.
            return m_Items.ElementAt(position).Tag;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is ignored because every row is already a distinct view held in m_Items.
            return m_Items[position];
        }
    }

    class SectionHeader : SectionAdapterItem
    {
        public SectionHeader(Context context, string text)
            : base(context)
        {
            InitHeader(text);
        }

        public SectionHeader(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Views built from layout attributes or from a native handle become headers with empty
            // text.
            InitHeader("");
        }

        public SectionHeader(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            InitHeader("");
        }

        private void InitHeader(string text)
        {
            Text = text;
            Clickable = false;

            LayoutParameters = new global::Android.Widget.AbsListView.LayoutParams(LayoutParams.FillParent, LayoutParams.WrapContent);

            TextView header = new TextView(Context);
            header.Text = Text;
            header.Clickable = false;
            header.LayoutParameters = new global::Android.Views.ViewGroup.LayoutParams(LayoutParams.FillParent, LayoutParams.WrapContent);
            header.SetBackgroundColor(Color.Argb(255, 211, 211, 211));
            header.SetTextColor(Color.Argb(255, 0, 0, 0));
            AddView(header);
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
