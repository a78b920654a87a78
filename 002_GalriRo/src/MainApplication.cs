/*
 * Keeps CrossCurrentActivity pointing at the activity most recently created, started or resumed.
 * It does this by registering itself for activity lifecycle callbacks in OnCreate; every other
 * callback does nothing.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Plugin.CurrentActivity;

namespace GalriRo
{
	[Application(Name="galriro.GalriRoApp")]
	public class MainApplication : Application, Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// Xamarin.Android needs this handle constructor to create the Application subclass from
		/// Java.
		/// </summary>
		public MainApplication (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override void OnCreate ()
		{
			base.OnCreate ();
			RegisterActivityLifecycleCallbacks (this);
		}

		public override void OnTerminate ()
		{
			base.OnTerminate ();
			UnregisterActivityLifecycleCallbacks (this);
		}

		public void OnActivityCreated (Activity activity, Bundle savedInstanceState)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityDestroyed (Activity activity)
		{
		}

		public void OnActivityPaused (Activity activity)
		{
		}

		public void OnActivityResumed (Activity activity)
		{
			// Set again on resume, so returning to an earlier activity makes it current.
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivitySaveInstanceState (Activity activity, Bundle outState)
		{
		}

		public void OnActivityStarted (Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityStopped (Activity activity)
		{
		}
		
	}
}
