// Part of the stand-in for the Android framework: resource ids, values, layouts and menus of the app and the framework.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.StandIn
{
	/// <summary>
	/// The app's ids come from its own Resource class (a constant's name is its resource name); the
	/// framework's from Android.Resource. Values come from Resources/values/*.xml next to the app.
	/// </summary>
	internal sealed class ResourceTable
	{
		/// <summary>
		/// Builds one id-to-entry table from the framework's ids and the int constants of the app's
		/// Resource class, and loads strings, arrays and plain values from the values folder.
		/// References, text, dimensions and layout or menu XML are resolved through that table.
		/// Lookup, DeclareId and LoadXml take locks around the shared dictionaries.
		/// </summary>
		public sealed class Entry
		{
			public bool Framework;
			public string Kind;
			public string Name;
		}

		/// <summary>
		/// Ids for "@+id" names that the Resource class lacks are handed out here at run time,
		/// counting up from this value; on Android, aapt assigns every id at build time.
		/// </summary>
		const int FirstDynamicId = 0x7e000001;
		static readonly object dynamicGate = new object();

		readonly Dictionary<string, Dictionary<string, int>> app = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<int, Entry> byId = new Dictionary<int, Entry>();
		readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
		readonly Dictionary<string, string> values = new Dictionary<string, string>();
		readonly Dictionary<string, XElement> xmlCache = new Dictionary<string, XElement>();
		int nextDynamicId = FirstDynamicId;

		public ResourceTable(Assembly appAssembly, string resourceDir)
		{
			ResourceDir = resourceDir;
			foreach (var entry in Framework.Ids)
				byId[entry.Key] = entry.Value;
			var resourceClass = appAssembly == null ? null : Manifest.SafeTypes(appAssembly)
				.FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedTypes().Any(n => n.Name == "Id" || n.Name == "Layout" || n.Name == "String"));
			if (resourceClass != null)
			{
				foreach (var nested in resourceClass.GetNestedTypes())
				{
					var kind = KindOf(nested.Name);
					if (kind == null)
						continue;
					var names = new Dictionary<string, int>(StringComparer.Ordinal);
					app[kind] = names;
					foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						if (field.FieldType != typeof(int))
							continue;
						int id = (int)field.GetValue(null);
						names[field.Name] = id;
						if (!byId.ContainsKey(id))
							byId[id] = new Entry { Kind = kind, Name = field.Name };
					}
				}
			}
			LoadValues();
		}

		public string ResourceDir { get; }

		/// <summary>The kind a nested class of a Resource class holds (its R.* name).</summary>
		public static string KindOf(string nestedClassName)
		{
			switch (nestedClassName)
			{
				case "Attribute": return "attr";
				case "Dimension": return "dimen";
				case "Boolean": return "bool";
				case "Animation": return "anim";
				case "Styleable": return null;
				default: return nestedClassName.ToLowerInvariant();
			}
		}

		public Entry Lookup(int id)
		{
			lock (byId)
				return byId.TryGetValue(id, out var entry) ? entry : null;
		}

		/// <summary>The name shown for an id: the app's or framework's resource name, else the number.</summary>
		public string NameOf(int id)
		{
			var entry = Lookup(id);
			return entry?.Name ?? (id == -1 ? null : id.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>The id of an app resource by kind and name, or 0.</summary>
		public int AppId(string kind, string name)
		{
			if (!app.TryGetValue(kind, out var names))
				return 0;
			// When the exact name is missing, the lookup falls back to '.' read as '_' and then to
			// a case-insensitive match; Android resource names are case-sensitive.
			if (names.TryGetValue(name, out var id) || names.TryGetValue(name.Replace('.', '_'), out id))
				return id;
			var match = names.FirstOrDefault(n => string.Equals(n.Key, name.Replace('.', '_'), StringComparison.OrdinalIgnoreCase));
			if (match.Key != null)
				return match.Value;
			lock (dynamicGate)
			{
				if (kind == "id" && dynamicIds.TryGetValue(name, out id))
					return id;
			}
			return 0;
		}

		readonly Dictionary<string, int> dynamicIds = new Dictionary<string, int>(StringComparer.Ordinal);

		/// <summary>An id for "@+id/name": the Resource class's constant, or a new one when the class lacks it.</summary>
		public int DeclareId(string name)
		{
			int id = AppId("id", name);
			if (id != 0)
				return id;
			lock (dynamicGate)
			{
				id = nextDynamicId++;
				dynamicIds[name] = id;
				lock (byId)
					byId[id] = new Entry { Kind = "id", Name = name };
				return id;
			}
		}

		/// <summary>Resolves "@[+][android:]kind/name" to an id, or 0.</summary>
		public int ResolveReference(string reference)
		{
			if (string.IsNullOrEmpty(reference) || (reference[0] != '@' && reference[0] != '?'))
				return 0;
			var body = reference.Substring(1);
			bool declare = body.StartsWith("+", StringComparison.Ordinal);
			if (declare)
				body = body.Substring(1);
			bool framework = body.StartsWith("android:", StringComparison.Ordinal);
			if (framework)
				body = body.Substring("android:".Length);
			int slash = body.IndexOf('/');
			if (slash < 0)
				return 0;
			var kind = body.Substring(0, slash);
			var name = body.Substring(slash + 1);
			if (framework)
				return Framework.Id(kind, name);
			if (declare && kind == "id")
				return DeclareId(name);
			return AppId(kind, name);
		}

		/// <summary>The ids an id name typed on the device may mean: the app's and the framework's.</summary>
		public int[] FindIdsByName(string name)
		{
			if (name.StartsWith("android:", StringComparison.Ordinal))
				return new[] { Framework.Id("id", name.Substring("android:".Length)) }.Where(i => i != 0).ToArray();
			return new[] { AppId("id", name), Framework.Id("id", name) }.Where(i => i != 0).ToArray();
		}

		public string GetString(int id)
		{
			var entry = Lookup(id);
			if (entry != null && entry.Kind == "string")
			{
				if (entry.Framework)
					return Framework.String(entry.Name);
				if (strings.TryGetValue(entry.Name, out var value))
					return value;
			}
			throw new Android.Content.Res.Resources.NotFoundException(string.Format("String resource ID #0x{0:x}{1}", id, entry == null ? "" : " (" + entry.Name + ")"));
		}

		public string[] GetStringArray(int id)
		{
			var entry = Lookup(id);
			if (entry != null && arrays.TryGetValue(entry.Name, out var value))
				return value.ToArray();
			throw new Android.Content.Res.Resources.NotFoundException(string.Format("Array resource ID #0x{0:x}", id));
		}

		/// <summary>A plain value of a kind (integer, dimen, bool, color) by resource name, or null.</summary>
		public string GetValue(string kind, string name)
		{
			return values.TryGetValue(kind + "/" + name, out var value) ? value : null;
		}

		/// <summary>Attribute text as shown: "@string/x" and "@android:string/x" resolved, escapes removed.</summary>
		public string ResolveText(string raw)
		{
			if (raw == null || raw == "@null")
				return null;
			if (raw.StartsWith("@", StringComparison.Ordinal) && raw.Contains("/"))
			{
				int id = ResolveReference(raw);
				if (raw.Contains("string/"))
					return GetString(id);
				if (raw.Contains("array/"))
					return string.Join(", ", GetStringArray(id));
				return raw;
			}
			if (raw.StartsWith("\\@", StringComparison.Ordinal) || raw.StartsWith("\\?", StringComparison.Ordinal))
				return raw.Substring(1);
			return raw;
		}

		/// <summary>A dimension in pixels: "12dp", "12sp", "12px", "@dimen/x".</summary>
		public float ResolveDimension(string raw, float fallback)
		{
			if (string.IsNullOrEmpty(raw))
				return fallback;
			if (raw.StartsWith("@", StringComparison.Ordinal))
			{
				var entry = Lookup(ResolveReference(raw));
				raw = entry == null ? null : (entry.Framework ? null : GetValue("dimen", entry.Name));
				if (raw == null)
					return fallback;
			}
			var match = Regex.Match(raw.Trim(), @"^(-?[0-9.]+)\s*([a-z]*)$");
			if (!match.Success || !float.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
				return fallback;
			var metrics = DeviceInfo.Metrics;
			switch (match.Groups[2].Value)
			{
				case "dp":
				case "dip": return number * metrics.Density;
				case "sp": return number * metrics.ScaledDensity;
				case "pt": return number * metrics.Xdpi / 72f;
				case "in": return number * metrics.Xdpi;
				case "mm": return number * metrics.Xdpi / 25.4f;
				// A missing or unknown unit is taken as pixels here, where aapt rejects such a
				// dimension at build time.
				default: return number;
			}
		}

		/// <summary>The root element of a resource XML file of the app (layout, menu), by id.</summary>
		public XElement LoadXml(string folder, int id)
		{
			var entry = Lookup(id);
			if (entry == null)
				throw new Android.Content.Res.Resources.NotFoundException(string.Format("Resource ID #0x{0:x}", id));
			if (entry.Framework)
			{
				var builtIn = Framework.Xml(folder, entry.Name);
				if (builtIn == null)
					throw new Android.Content.Res.Resources.NotFoundException("Framework " + folder + " " + entry.Name);
				return builtIn;
			}
			lock (xmlCache)
			{
				var key = folder + "/" + entry.Name;
				if (xmlCache.TryGetValue(key, out var cached))
					return cached;
				var dir = Path.Combine(ResourceDir, folder);
				var file = Directory.Exists(dir)
					? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), entry.Name, StringComparison.OrdinalIgnoreCase))
					: null;
				if (file == null)
					throw new Android.Content.Res.Resources.NotFoundException(string.Format("{0} resource {1} (#0x{2:x}): no file Resources/{0}/{1}.xml", folder, entry.Name, id));
				var root = XDocument.Load(file).Root;
				xmlCache[key] = root;
				return root;
			}
		}

		void LoadValues()
		{
			// Only Resources/values is read; Android would also choose among qualified folders,
			// such as values-land, by the device configuration.
			var dir = Path.Combine(ResourceDir, "values");
			if (!Directory.Exists(dir))
				return;
			foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
			{
				var root = XDocument.Load(file).Root;
				foreach (var element in root.Elements())
				{
					var name = (string)element.Attribute("name");
					if (name == null)
						continue;
					switch (element.Name.LocalName)
					{
						case "string":
							strings[name] = Unescape(element);
							break;
						case "string-array":
						case "array":
						case "integer-array":
							arrays[name] = element.Elements("item").Select(Unescape).ToArray();
							break;
						case "item":
							values[((string)element.Attribute("type") ?? "item") + "/" + name] = element.Value.Trim();
							break;
						default:
							values[element.Name.LocalName + "/" + name] = element.Value.Trim();
							break;
					}
				}
			}
			// A string may be a reference to another string.
			foreach (var key in strings.Keys.ToList())
			{
				var value = strings[key];
				if (value.StartsWith("@string/", StringComparison.Ordinal) && strings.TryGetValue(value.Substring(8), out var target))
					strings[key] = target;
			}
		}

		/// <summary>The text of a string resource as aapt compiles it: quotes, escapes, collapsed white space.</summary>
		static string Unescape(XElement element)
		{
			var raw = element.Value;
			var result = new StringBuilder();
			bool quoted = false;
			bool lastSpace = false;
			for (int i = 0; i < raw.Length; i++)
			{
				char c = raw[i];
				if (c == '\\' && i + 1 < raw.Length)
				{
					char n = raw[++i];
					result.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
					lastSpace = false;
				}
				else if (c == '"')
				{
					quoted = !quoted;
				}
				else if (!quoted && char.IsWhiteSpace(c))
				{
					if (!lastSpace)
						result.Append(' ');
					lastSpace = true;
				}
				else
				{
					result.Append(c);
					lastSpace = false;
				}
			}
			return raw.Trim().StartsWith("\"", StringComparison.Ordinal) ? result.ToString() : result.ToString().Trim();
		}
	}
}
