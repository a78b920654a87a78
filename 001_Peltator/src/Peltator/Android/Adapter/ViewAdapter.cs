/*
 * Shows any sequence of values as rows of one view type chosen by T: text or edit fields for
 * strings, check boxes or radio buttons for bools, each set to a fixed width. The sequence is not
 * copied; Count and each row lookup walk it again from the start. Changes to a live collection
 * therefore show on the next call, and each lookup costs time in proportion to its position.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Java.Lang;
using Android.Content;
using Android.Widget;

namespace Peltator.Android.Adapter
{
	public class ViewAdapter<T> : BaseAdapter where T:View
	{
        private IEnumerable<object> items;
        private Context m_context;
        private int m_width;

        public ViewAdapter(Context context, IEnumerable<object> values, int width)
        {
            m_context = context;
            items = values;
            m_width = width;
        }

		public override int Count 
        {
            get 
            { 
                int count = 0;
                foreach (var i in items)
                {
                    count++;
                }
                return count;
            }
		}

		private object GetAt(int i)
		{
		    try
		    {
                IEnumerator<object> enumerator = items.GetEnumerator();
                // j runs from -1 to i - 1, so MoveNext is called i + 1 times: for i = 2 that is
                // three moves, landing on the third element.
                for (int j = -1; j < i; j++)
			    {
				    enumerator.MoveNext();
			    }
			    return enumerator.Current;
		    }
		    catch
		    {
			    return null;
		    }
		}

		public override Java.Lang.Object GetItem (int position)
		{
			// Strings and bools, the values the views show, are handed out as Java strings and
			// booleans; any other value must be a Java object already.
			object o = GetAt(position);
			if (o is string)
				return (string)o;
			if (o is bool)
				return (bool)o;
			return o as Java.Lang.Object;
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
            // T is matched exactly, so a subclass of these views falls through every branch and
            // GetView returns null.
            if (typeof(T) == typeof(TextView))
            {
                TextView view = null;
                object o = GetAt(position);
                if (convertView != null)
                    view = convertView as TextView;
                else
                    view = new TextView(m_context);
                // A value that is not a string is set as null text.
                view.Text = o as string;
                view.SetPadding(1, 2, 0, 2);
                view.SetWidth(m_width);

                return view;
            }
            else if (typeof(T) == typeof(EditText))
            {
                EditText view = null;
                object o = GetAt(position);
                if (convertView != null)
                    view = convertView as EditText;
                else
                    view = new EditText(m_context);
                view.Text = o as string;
                view.SetPadding(1, 2, 0, 2);
                view.SetWidth(m_width);
                return view;
            }
            else if (typeof(T) == typeof(CheckBox))
            {
                CheckBox check = null;
                object o = GetAt(position);
                if (convertView != null)
                    check = convertView as CheckBox;
                else
                    check = new CheckBox(m_context);
                // Unboxing requires the value at this position to be a bool; anything else,
                // including null, throws.
                check.Checked = (bool)o;
                check.SetWidth(m_width);

                return check;
            }
            else if (typeof(T) == typeof(RadioButton))
            {
                RadioButton radio = null;
                object o = GetAt(position);
                if (convertView != null)
                    radio = convertView as RadioButton;
                else
                    radio = new RadioButton(m_context);
                radio.Checked = (bool)o;
                radio.SetWidth(m_width);

                return radio;
            }
            return null;
		    
		}
	}
}
