/*
 * Pairs a chosen date or time with a dialog result so both can be passed as event arguments. The
 * DatePicker constructor reads day and year from the picker's nested child views and takes the
 * month from the picker itself. The TimePicker constructor keeps only hour and minute. The public
 * constructor takes a ready value. Both values are read-only afterwards.
 */
using System;

namespace Peltator.Android
{
	public class DateTimeResult : EventArgs
	{
		DateTime m_DateResult;
		MessageBoxResult m_Result;

		internal DateTimeResult(global::Android.Widget.DatePicker res, MessageBoxResult result)
		{
			var t = res.FindViewById<global::Android.Widget.EditText>(16909047);
			if (t != null) {
				Console.WriteLine(t.Text);
			} else {
				Console.WriteLine("Null");
			}
			// Reads views by position: the first inner layout's column 0 supplies the day text and
			// column 2 the year text. Non-numeric text makes int.Parse throw.
			var layout = res.GetChildAt (0) as global::Android.Widget.LinearLayout;
			var first = layout.GetChildAt (0) as global::Android.Widget.LinearLayout;

			Console.WriteLine("LinearLayoutId: {0}", (first.GetChildAt (0) as global::Android.Widget.LinearLayout).Id);
			Console.WriteLine("EditTextId: {0}", ((first.GetChildAt (0) as global::Android.Widget.LinearLayout).GetChildAt (1) as global::Android.Widget.EditText).Id);

			var day = int.Parse(((first.GetChildAt(0) as global::Android.Widget.LinearLayout).GetChildAt(1) as global::Android.Widget.EditText).Text);
			var year = int.Parse(((first.GetChildAt(2) as global::Android.Widget.LinearLayout).GetChildAt(1) as global::Android.Widget.EditText).Text);
			// Month is zero-based, so Month 0 becomes 1.
			m_DateResult = new DateTime(year, res.Month + 1, day);
			m_Result = result;
		}

		internal DateTimeResult(global::Android.Widget.TimePicker res, MessageBoxResult result)
		{
			// The date part is fixed at year 1, January 1, and seconds at zero, so only hour and
			// minute carry meaning.
			m_DateResult = new DateTime(1, 1, 1, (int)res.CurrentHour, (int)res.CurrentMinute, 0);
			m_Result = result;
		}

		public DateTimeResult(DateTime res, MessageBoxResult result)
		{
			m_DateResult = res;
			m_Result = result;
		}

		public MessageBoxResult Result 
		{
			get { return m_Result; }
		}

		public DateTime DateTime
		{
			get { return m_DateResult; }
		}
	}
}
