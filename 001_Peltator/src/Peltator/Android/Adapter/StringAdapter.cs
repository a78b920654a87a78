/*
 * Supplies list rows as plain text views. StringAdapter shows an array of strings.
 * StringExAdapter<T> shows the VisibleValue of each Item and hands out the whole Item from
 * GetItem, so the caller can read its hidden InVisibleValue. Both build a new text view on every
 * GetView call and apply a text size in pixels only when one was given.
 */
using System;
using Java.Lang;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Util;
using Android.Graphics;

namespace Peltator.Android.Adapter
{

    /// <summary>
    /// Pairs a shown value with a hidden one; deriving from the Java object type lets an adapter
    /// return it from GetItem.
    /// </summary>
    public class Item<T1, T2> : Java.Lang.Object
    {
        public T1 VisibleValue;
        public T2 InVisibleValue;
    }

    public class StringAdapter : BaseAdapter
    {
        private string[] m_Items;
        private Context m_Context;
        /// <summary>
        /// Zero means no size was given: the two-argument constructor leaves it at zero, and
        /// GetView then keeps the view's default size.
        /// </summary>
        private float m_TextSize;

        public StringAdapter(Context context, string[] values)
        {
            m_Context = context;
            m_Items = values;
        }

        public StringAdapter(Context context, string[] values, float TextSize)
        {
            m_Context = context;
            m_Items = values;
            m_TextSize = TextSize;
        }

        public override int Count
        {
            get { return m_Items.Length; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The string is converted to a Java string when returned.
            return m_Items[position];
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        // create a new TextView for each item referenced by the Adapter
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView txt = new TextView(m_Context);
            txt.Text = m_Items[position];
            // Padding is left 1, top 2, right 0, bottom 2 pixels.
            txt.SetPadding(1, 2, 0, 2);
            txt.SetTextColor(Color.Black);
            
            if (m_TextSize != 0)
            {
                txt.SetTextSize(ComplexUnitType.Px, m_TextSize);
            }

   
            return txt;
        }
    }

    // Through this, you can insert a invisible value to the adapter.
    public class StringExAdapter<T> : BaseAdapter
    {
        private Item<string, T>[] m_Items;
        private Context m_Context;
        private float m_TextSize;

        public StringExAdapter(Context context, Item<string, T>[] values)
        {
            m_Context = context;
            m_Items = values;
        }

        public StringExAdapter(Context context, Item<string, T>[] values, float TextSize)
        {
            m_Context = context;
            m_Items = values;
            m_TextSize = TextSize;
        }

        public override int Count
        {
            get { return m_Items.Length; }
        }

        // Through this routine, you can get the invisible value: the item is handed out, which is a
        // Java object whatever T is, and carries it in InVisibleValue.
        public override Java.Lang.Object GetItem(int position)
        {
            return m_Items[position];
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        // create a new TextView for each item referenced by the Adapter
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView txt = new TextView(m_Context);
            txt.Text = m_Items[position].VisibleValue;
            
            if (m_TextSize != 0)
            {
                txt.SetTextSize(ComplexUnitType.Px, m_TextSize);
            }

            // Only the runtime type's short name is compared, so padding applies when the parent
            // is exactly a ListView and not to a subclass with another name.
            if (parent.GetType().Name.CompareTo(typeof(ListView).Name) == 0)
            {
                // Padding is half the text size on each side; a 30 px text size gives 15 px all
                // round.
                int p = (int)txt.TextSize/2;
                txt.SetPadding(p, p, p, p);
            }

            return txt;
        }
    }
}
