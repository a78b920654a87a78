/*
 * Carries one PseudoPing outcome and its duration in DateTime ticks, -1 when nothing was timed, to
 * handlers.
 */
namespace Peltator.Android.Network
{
	using System;

	public class PseudoPingResultEventArgs : EventArgs
	{
		public PseudoPingResult Result
		{
			get;
			private set;
		}

		public long Duration
		{
			get;
			private set;
		}

		public PseudoPingResultEventArgs(PseudoPingResult res, long dura)
		{
			this.Result = res;
			this.Duration = dura;
		}
	}
}
