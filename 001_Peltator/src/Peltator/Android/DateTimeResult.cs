using System;

namespace Peltator.Android
{
	public class DateTimeResult : EventArgs
	{
		DateTime m_DateResult;
		MessageBoxResult m_Result;

		internal DateTimeResult(global::Android.Widget.DatePicker res, MessageBoxResult result)
		{
			// Android's DatePicker.Month is zero-based, so 1 is added; e.g. Month 0 with day 5 and
			// year 2020 gives January 5.
			m_DateResult = new DateTime(res.Year, res.Month + 1, res.DayOfMonth);
			m_Result = result;
		}

		internal DateTimeResult(global::Android.Widget.TimePicker res, MessageBoxResult result)
		{
			// Only the time matters; the date part is always January 1 of year 1, seconds zero.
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
