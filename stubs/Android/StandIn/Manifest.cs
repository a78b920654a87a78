// Part of the stand-in for the Android framework: the installed app's manifest (Properties/AndroidManifest.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
	/// <summary>
	/// Reads the app's package, version, permissions, SDK levels, label, icon and activity names
	/// from the manifest XML. A missing file acts as an empty manifest. Activities also come from
	/// [Activity] attributes on types of the app assembly and the assemblies it references.
	/// </summary>
	internal sealed class Manifest
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

		public Manifest(string path, Assembly appAssembly)
		{
			XElement root = File.Exists(path) ? XDocument.Load(path).Root : new XElement("manifest");
			Package = (string)root.Attribute("package") ?? (appAssembly?.GetName().Name ?? "app").ToLowerInvariant();
			VersionCode = int.TryParse((string)root.Attribute(AndroidNs + "versionCode"), out var code) ? code : 0;
			VersionName = (string)root.Attribute(AndroidNs + "versionName");
			Permissions = root.Elements("uses-permission").Select(e => (string)e.Attribute(AndroidNs + "name")).Where(n => n != null).ToArray();
			var sdk = root.Element("uses-sdk");
			int.TryParse((string)sdk?.Attribute(AndroidNs + "minSdkVersion"), out var min);
			TargetSdk = int.TryParse((string)sdk?.Attribute(AndroidNs + "targetSdkVersion"), out var target) ? target : min;
			var application = root.Element("application");
			Label = (string)application?.Attribute(AndroidNs + "label");
			Icon = (string)application?.Attribute(AndroidNs + "icon");
			var activities = (application?.Elements("activity") ?? Enumerable.Empty<XElement>())
				.Select(e => (string)e.Attribute(AndroidNs + "name")).Where(n => n != null).ToList();
			// The build writes the [Activity] classes of the app and of the libraries it references into
			// the manifest; the stand-in reads them from those assemblies.
			if (appAssembly != null)
			{
				foreach (var type in new[] { appAssembly }.Concat(appAssembly.GetReferencedAssemblies().Select(Assembly.Load)).SelectMany(SafeTypes))
				{
					var attribute = type.GetCustomAttribute<Android.App.ActivityAttribute>(false);
					if (attribute != null)
						activities.Add(attribute.Name ?? JavaName(type));
				}
			}
			Activities = activities.Distinct().ToArray();
		}

		public string Package { get; }
		public int VersionCode { get; }
		public string VersionName { get; }
		public string[] Permissions { get; }
		public int TargetSdk { get; }
		public string Label { get; }
		public string Icon { get; }
		public string[] Activities { get; }

		public static string JavaName(Type type)
		{
			return string.IsNullOrEmpty(type.Namespace) ? type.Name : type.Namespace.ToLowerInvariant() + "." + type.Name;
		}

		public static IEnumerable<Type> SafeTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}
	}
}
