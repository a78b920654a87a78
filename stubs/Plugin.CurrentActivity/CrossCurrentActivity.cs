// Stand-in for the Plugin.CurrentActivity package: holds the activity the app reports as current.
namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Android.App.Activity Activity { get; set; }
	}

	public static class CrossCurrentActivity
	{
		class CurrentActivity : ICurrentActivity
		{
			public Android.App.Activity Activity { get; set; }
		}

		public static ICurrentActivity Current { get; } = new CurrentActivity();
	}
}
