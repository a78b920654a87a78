/*
 * Shows a fixed array of checkable items as one IndexCheckBox per row, creating each box on first
 * request and keeping it. A box's check change comes back through its Index to the item at that
 * position. That keeps the items' CheckedValue flags in step with the user, so GetCheckedValues
 * can filter on them.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.Views;
using Peltator.Android.Views;

namespace Peltator.Android.Adapter
{
    public class CheckboxAdapter : BaseAdapter
		{
        private Context m_Context;
        /// <summary>
        /// One cached box per item, with the same length and order as m_items; a slot stays null
        /// until GetView first asks for that position.
        /// </summary>
        private Peltator.Android.Views.IndexCheckBox[] m_Boxes;
        private ICheckboxAdapterItem[] m_items;

        public CheckboxAdapter(Context context, ICheckboxAdapterItem[] items)
        {
            m_items = items;
            m_Context = context;
            m_Boxes = new Peltator.Android.Views.IndexCheckBox[items.Length];
        }

        public override int Count
        {
            get { return m_items.Length ; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            try
            {
                // An index outside the array throws and is caught, giving null; items that are not
                // Java objects also come back as null from the cast.
                return m_items[position] as Java.Lang.Object;
            }
            catch
            {
                return null;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        // create a new IndexCheckBox for each item referenced by the Adapter
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (m_Boxes[position] == null)
            {
                m_Boxes[position] = new IndexCheckBox(m_Context);
                m_Boxes[position].Text = m_items[position].DisplayValue;
                m_Boxes[position].Index = position;
                m_Boxes[position].Checked = m_items[position].CheckedValue;
                m_Boxes[position].IndexCheckChanged += new EventHandler<IndexEventArgs>(CheckboxAdapter_IndexCheckChanged);
            }
            
            return m_Boxes[position];
        }

        void CheckboxAdapter_IndexCheckChanged(object sender, IndexEventArgs e)
        {
            // The item is found through e.Index; slots of boxes not yet created may be null.
            m_items[e.Index].CheckedValue = e.CheckState;
        }

        public ICheckboxAdapterItem[] GetCheckedValues()
        {
            return m_items.Where(r => r.CheckedValue).ToArray();
        }
    }
}
