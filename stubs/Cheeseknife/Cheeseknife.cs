// Stand-in for the Cheeseknife package (Com.Lilarcor.Cheeseknife): binds an activity's fields and
// handlers to the views of its content by their resource ids, through reflection.
using System;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Com.Lilarcor.Cheeseknife
{
	/// <summary>The field gets the view with this id.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InjectViewAttribute : Attribute
	{
		public InjectViewAttribute(int value) { Value = value; }

		public int Value { get; }
	}

	/// <summary>The (object, EventArgs) method handles Click of the view with this id.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectOnClickAttribute : Attribute
	{
		public InjectOnClickAttribute(int value) { Value = value; }

		public int Value { get; }
	}

	/// <summary>The (object, AdapterView.ItemClickEventArgs) method handles ItemClick of the list with this id.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectOnItemClickAttribute : Attribute
	{
		public InjectOnItemClickAttribute(int value) { Value = value; }

		public int Value { get; }
	}

	public static class Cheeseknife
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Binds the activity's attributed fields and methods to the views of its content.</summary>
		public static void Inject(Activity activity)
		{
			for (var type = activity.GetType(); type != null && type != typeof(Activity); type = type.BaseType)
			{
				foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
				{
					var attribute = field.GetCustomAttribute<InjectViewAttribute>();
					if (attribute != null)
						field.SetValue(activity, Find(activity, attribute.Value, field.Name));
				}
				foreach (var method in type.GetMethods(Members | BindingFlags.DeclaredOnly))
				{
					var click = method.GetCustomAttribute<InjectOnClickAttribute>();
					if (click != null)
						Find(activity, click.Value, method.Name).Click += (EventHandler)method.CreateDelegate(typeof(EventHandler), activity);
					var itemClick = method.GetCustomAttribute<InjectOnItemClickAttribute>();
					if (itemClick != null)
						((AdapterView)Find(activity, itemClick.Value, method.Name)).ItemClick +=
							(EventHandler<AdapterView.ItemClickEventArgs>)method.CreateDelegate(typeof(EventHandler<AdapterView.ItemClickEventArgs>), activity);
				}
			}
		}

		static View Find(Activity activity, int id, string member)
		{
			return activity.FindViewById(id) ?? throw new InvalidOperationException("Cheeseknife: no view with id " + id + " for " + member);
		}
	}
}
