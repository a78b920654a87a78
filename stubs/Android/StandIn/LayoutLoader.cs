// Part of the stand-in for the Android framework: builds views from layout XML (the app's Resources/layout and the framework's).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.StandIn
{
	internal static class LayoutLoader
	{
		static Dictionary<string, Type> typesByName;

		public static View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
		{
			var element = Env.Resources.LoadXml("layout", resource);
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot)
					throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren(context, element, root);
				return root;
			}
			var view = CreateView(context, element);
			if (view is ViewGroup group)
				InflateChildren(context, element, group);
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			// With a root but attachToRoot false, the root is not used at all, whereas
			// LayoutInflater takes the view's layout parameters from it.
			return view;
		}

		static void InflateChildren(Context context, XElement parent, ViewGroup group)
		{
			foreach (var element in parent.Elements())
			{
				var name = element.Name.LocalName;
				if (name == "requestFocus")
				{
					group.RequestFocus();
					continue;
				}
				if (name == "include")
				{
					int layout = Env.Resources.ResolveReference((string)element.Attribute("layout"));
					// Because attachToRoot is false, an included layout whose top element is merge
					// throws InflateException here, although Android allows including a merge
					// layout.
					var included = Inflate(context, layout, group, false);
					var idText = (string)element.Attribute(Manifest.AndroidNs + "id");
					if (idText != null)
						included.Id = Env.Resources.ResolveReference(idText);
					var visibility = (string)element.Attribute(Manifest.AndroidNs + "visibility");
					if (visibility == "gone")
						included.Visibility = ViewStates.Gone;
					else if (visibility == "invisible")
						included.Visibility = ViewStates.Invisible;
					// Only id and visibility carry over from the include tag; layout_width and
					// layout_height on it are ignored, whereas Android applies them to the
					// included view.
					group.AddView(included);
					continue;
				}
				var view = CreateView(context, element);
				if (view is ViewGroup childGroup)
					InflateChildren(context, element, childGroup);
				group.AddView(view);
			}
		}

		/// <summary>A view for one element: framework names are Android.Widget/Android.Views classes, dotted names that class.</summary>
		static View CreateView(Context context, XElement element)
		{
			var name = element.Name.LocalName;
			if (name == "view")
				name = (string)element.Attribute("class") ?? name;
			var type = FindType(name);
			if (type == null || !typeof(View).IsAssignableFrom(type))
				throw new InflateException("Binary XML: Error inflating class " + name);
			var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
			if (ctor == null)
				throw new InflateException("Binary XML: Error inflating class " + name + ": no constructor (Context, IAttributeSet)");
			try
			{
				return (View)ctor.Invoke(new object[] { context, new XmlAttributes(element) });
			}
			catch (TargetInvocationException e)
			{
				throw new InflateException("Binary XML: Error inflating class " + name + ": " + e.InnerException.Message, e.InnerException);
			}
		}

		static Type FindType(string name)
		{
			if (!name.Contains("."))
			{
				var framework = typeof(View).Assembly;
				return framework.GetType("Android.Widget." + name) ?? framework.GetType("Android.Views." + name);
			}
			if (typesByName == null)
			{
				var map = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.IsDynamic)
						continue;
					foreach (var type in Manifest.SafeTypes(assembly))
						if (!type.IsNested && typeof(View).IsAssignableFrom(type) && !map.ContainsKey(type.FullName))
							map[type.FullName] = type;
				}
				typesByName = map;
			}
			return typesByName.TryGetValue(name, out var found) ? found : null;
		}
	}

	/// <summary>The attributes of one layout element, as the views' constructors read them.</summary>
	internal sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
	{
		readonly XElement element;
		readonly XAttribute[] attributes;

		public XmlAttributes(XElement element)
		{
			this.element = element;
			attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
		}

		public static XmlAttributes Of(IAttributeSet attrs)
		{
			return attrs as XmlAttributes;
		}

		/// <summary>An attribute of the android namespace, as written.</summary>
		public string Android(string name)
		{
			return (string)element.Attribute(Manifest.AndroidNs + name);
		}

		/// <summary>An attribute of the app's own namespace (res-auto or res/package), as written.</summary>
		public string Custom(string name)
		{
			var attribute = attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.Namespace != Manifest.AndroidNs && a.Name.Namespace != XNamespace.None);
			return attribute?.Value;
		}

		public string Text(string name)
		{
			return Env.Resources.ResolveText(Android(name));
		}

		public bool Bool(string name, bool fallback)
		{
			var value = Android(name);
			if (value == "true")
				return true;
			if (value == "false")
				return false;
			return fallback;
		}

		public int Int(string name, int fallback)
		{
			var value = Android(name);
			if (value != null && value.StartsWith("@", StringComparison.Ordinal))
			{
				var entry = Env.Resources.Lookup(Env.Resources.ResolveReference(value));
				value = entry == null ? null : Env.Resources.GetValue("integer", entry.Name);
			}
			return int.TryParse(value, out var result) ? result : fallback;
		}

		public int LayoutSize(string value)
		{
			switch (value)
			{
				case null:
				case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
				case "match_parent":
				case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
				default: return (int)Env.Resources.ResolveDimension(value, ViewGroup.LayoutParams.WrapContent);
			}
		}

		public int AttributeCount { get { return attributes.Length; } }

		public string GetAttributeName(int index) { return attributes[index].Name.LocalName; }

		public string GetAttributeValue(int index) { return attributes[index].Value; }

		public string GetAttributeValue(string namespaceUri, string name)
		{
			return (string)element.Attribute(XName.Get(name, namespaceUri ?? string.Empty));
		}

		public int GetAttributeIntValue(string namespaceUri, string name, int defaultValue)
		{
			return int.TryParse(GetAttributeValue(namespaceUri, name), out var value) ? value : defaultValue;
		}

		public bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue)
		{
			var value = GetAttributeValue(namespaceUri, name);
			return value == null ? defaultValue : value == "true";
		}

		public int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue)
		{
			int id = Env.Resources.ResolveReference(GetAttributeValue(namespaceUri, name));
			return id == 0 ? defaultValue : id;
		}
	}
}
