// Part of the stand-in device: the commands a person gives (tap, type, choose, press, back, wait).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Device
{
	internal static class Commands
	{
		public static void Run(Host host, List<string> words, string line)
		{
			var command = words[0].ToLowerInvariant();
			switch (command)
			{
				case "screen":
				case "quit":
					return;
				case "click":
					Need(words, 2, "click ID");
					host.Run(() => Tap(Find(words[1])));
					return;
				case "longclick":
					Need(words, 2, "longclick ID");
					host.Run(() => LongPress(Find(words[1])));
					return;
				case "type":
					Need(words, 2, "type ID TEXT");
					host.Run(() => Type(Find(words[1]), TextAfter(line, 2)));
					return;
				case "enter":
					Need(words, 2, "enter ID");
					host.Run(() => Enter(Find(words[1])));
					return;
				case "check":
					Need(words, 2, "check ID");
					host.Run(() => Check(Find(words[1])));
					return;
				case "select":
					Need(words, 3, "select ID POS");
					host.Run(() => Select(Find(words[1]), Number(words[2])));
					return;
				case "item":
					Need(words, 3, "item ID POS [CHILD]");
					host.Run(() => Item(Find(words[1]), Number(words[2]), words.Count > 3 ? Number(words[3]) : -1, false));
					return;
				case "longitem":
					Need(words, 3, "longitem ID POS [CHILD]");
					host.Run(() => Item(Find(words[1]), Number(words[2]), words.Count > 3 ? Number(words[3]) : -1, true));
					return;
				case "menu":
					Need(words, 2, "menu ID");
					host.Run(() => Menu(TextAfter(line, 1)));
					return;
				case "dialog":
					Need(words, 2, "dialog BUTTON|POS");
					host.Run(() => DialogAction(TextAfter(line, 1)));
					return;
				case "back":
					host.Run(Back);
					return;
				case "wait":
					int timeout = words.Count > 1 ? Number(words[1]) : Host.DefaultWaitMs;
					if (!host.Wait(timeout))
						throw new CommandException("the app is still busy after " + timeout + " ms");
					return;
				default:
					throw new CommandException("unknown command '" + words[0] + "' (screen, click, longclick, type, enter, check, select, item, longitem, menu, dialog, back, wait, quit)");
			}
		}

		static void Need(List<string> words, int count, string usage)
		{
			if (words.Count < count)
				throw new CommandException("usage: " + usage);
		}

		static int Number(string word)
		{
			if (!int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
				throw new CommandException("not a number: " + word);
			return value;
		}

		/// <summary>The rest of the line after the first n words, as typed (quotes around it removed).</summary>
		static string TextAfter(string line, int n)
		{
			var rest = line.TrimStart();
			for (int i = 0; i < n; i++)
			{
				rest = rest.TrimStart();
				if (rest.StartsWith("\"", StringComparison.Ordinal))
				{
					int close = rest.IndexOf('"', 1);
					rest = close < 0 ? string.Empty : rest.Substring(close + 1);
				}
				else
				{
					int space = rest.IndexOfAny(new[] { ' ', '\t' });
					rest = space < 0 ? string.Empty : rest.Substring(space + 1);
				}
			}
			rest = rest.Trim();
			if (rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"')
				rest = rest.Substring(1, rest.Length - 2);
			return rest;
		}

		// Finding what is on screen

		static Activity Top
		{
			get { return Env.TopActivity ?? throw new CommandException("the app has ended: no activity is on screen"); }
		}

		internal static Dialog TopDialog
		{
			get
			{
				var top = Env.TopActivity;
				return Env.Dialogs.LastOrDefault(d => d.IsShowing && (d.Owner == top || d.Owner == null));
			}
		}

		/// <summary>A shown view by its id name (or #number), else by its text. An open dialog is the only thing that can be touched.</summary>
		static View Find(string name)
		{
			if (Env.ContextMenu != null)
				throw new CommandException("a context menu is open: choose with 'menu ID' or close it with 'back'");
			var dialog = TopDialog;
			View root = dialog != null ? (View)dialog.Root : Top.Content;
			var all = Walk(root).ToList();
			var ids = name.StartsWith("#", StringComparison.Ordinal) && int.TryParse(name.Substring(1), out var number)
				? new[] { number }
				: Env.Resources.FindIdsByName(name);
			var matches = all.Where(v => ids.Contains(v.Id)).ToList();
			if (matches.Count == 0)
				matches = all.Where(v => v is TextView t && t.Text == name || v is ImageView i && i.ContentDescription == name).ToList();
			if (matches.Count == 0)
				throw new CommandException("no view '" + name + "' on screen" + (dialog != null ? " (a dialog is open)" : ""));
			var shown = matches.FirstOrDefault(IsShown);
			if (shown == null)
				throw new CommandException("view '" + name + "' is not visible");
			return shown;
		}

		static bool IsShown(View view)
		{
			for (var v = view; v != null; v = v.Parent as View)
				if (v.Visibility != ViewStates.Visible)
					return false;
			return true;
		}

		/// <summary>All views under a root, list rows included (as laid out).</summary>
		internal static IEnumerable<View> Walk(View view)
		{
			yield return view;
			if (view is DatePicker || view is TimePicker)
				yield break;
			if (view is AdapterView list)
			{
				foreach (var row in list.Rows)
					foreach (var v in Walk(row))
						yield return v;
				yield break;
			}
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					foreach (var v in Walk(group.GetChildAt(i)))
						yield return v;
		}

		static void NeedEnabled(View view)
		{
			if (!view.Enabled)
				throw new CommandException(Describe(view) + " is disabled");
		}

		static string Describe(View view)
		{
			var name = Env.Resources.NameOf(view.Id);
			return view.GetType().Name + (name == null ? "" : " " + name);
		}

		// Tapping

		/// <summary>A tap: touch handlers first; else the innermost clickable view (or list row) gets the click.</summary>
		static void Tap(View view)
		{
			NeedEnabled(view);
			if (view.DispatchTouch())
				return;
			for (var v = view; v != null; v = v.Parent as View)
			{
				if (v.Parent is AdapterView list && !(list is Spinner))
				{
					TapRow(list, list.Rows.IndexOf(v));
					return;
				}
				if (v.HasClickHandlers || v.Clickable)
				{
					// A disabled clickable view makes the tap fail here; on Android it takes the
					// touch and sends no click.
					if (!v.Enabled)
						throw new CommandException(Describe(v) + " is disabled");
					v.RequestFocus();
					v.PerformClick();
					return;
				}
			}
		}

		static void LongPress(View view)
		{
			NeedEnabled(view);
			for (var v = view; v != null; v = v.Parent as View)
			{
				if (v.Parent is AdapterView list && !(list is Spinner))
				{
					LongPressRow(list, list.Rows.IndexOf(v));
					return;
				}
				if (v.LongClickable || v.HasLongClickHandlers)
				{
					v.PerformLongClick();
					return;
				}
			}
		}

		static void Type(View view, string text)
		{
			NeedEnabled(view);
			switch (view)
			{
				case DatePicker date:
					Try(() => date.SetFromText(text));
					return;
				case TimePicker time:
					Try(() => time.SetFromText(text));
					return;
				case EditText edit:
					edit.RequestFocus();
					edit.Type(text);
					return;
				default:
					throw new CommandException(Describe(view) + " is not a text field");
			}
		}

		/// <summary>The keyboard's action key pressed in a text field: the field's own action (imeOptions), Done when it names none.</summary>
		static void Enter(View view)
		{
			NeedEnabled(view);
			var edit = view as EditText ?? throw new CommandException(Describe(view) + " is not a text field");
			edit.RequestFocus();
			edit.OnEditorAction(edit.ImeOptions == ImeAction.Unspecified ? ImeAction.Done : edit.ImeOptions);
		}

		static void Try(Action action)
		{
			try
			{
				action();
			}
			catch (FormatException e)
			{
				throw new CommandException(e.Message);
			}
		}

		static void Check(View view)
		{
			if (!(view is CompoundButton) && !(view is CheckedTextView))
				throw new CommandException(Describe(view) + " is not a check box, switch or radio button");
			Tap(view);
		}

		static void Select(View view, int position)
		{
			var spinner = view as Spinner ?? throw new CommandException(Describe(view) + " is not a spinner");
			NeedEnabled(spinner);
			if (position < 0 || position >= spinner.Count)
				throw new CommandException("the spinner has no entry " + position + " (0.." + (spinner.Count - 1) + ")");
			spinner.SetSelection(position);
		}

		static void Item(View view, int position, int child, bool longPress)
		{
			NeedEnabled(view);
			switch (view)
			{
				case ExpandableListView expandable:
					ExpandableItem(expandable, position, child, longPress);
					return;
				case Spinner spinner:
					if (longPress)
						throw new CommandException("a spinner entry cannot be long-pressed");
					Select(spinner, position);
					return;
				case AdapterView list:
					if (longPress)
						LongPressRow(list, position);
					else
						TapRow(list, position);
					return;
				case AutoCompleteTextView auto:
					if (!auto.IsPopupShowing)
						throw new CommandException("the drop-down of " + Describe(view) + " is not open");
					if (position < 0 || position >= auto.Adapter.Count)
						throw new CommandException("the drop-down has no entry " + position);
					auto.TapDropDownItem(position, null);
					return;
				case ViewGroup table when view is TableLayout || view.GetType().Name.Contains("Table"):
					var row = table.GetChildAt(position) ?? throw new CommandException("the table has no row " + position);
					View target = row;
					if (child >= 0)
						target = (row as ViewGroup)?.GetChildAt(child) ?? throw new CommandException("row " + position + " has no cell " + child);
					if (longPress)
						LongPress(target);
					else
						Tap(target);
					return;
				default:
					throw new CommandException(Describe(view) + " is not a list, spinner or table");
			}
		}

		static void TapRow(AdapterView list, int position)
		{
			var rows = list.Rows;
			if (position < 0 || position >= rows.Count)
				throw new CommandException("the list has no row " + position + " (0.." + (rows.Count - 1) + ")");
			if (list is ExpandableListView expandable)
			{
				var packed = expandable.RowPositions[position];
				ExpandableItem(expandable, ExpandableListView.GetPackedPositionGroup(packed), ExpandableListView.GetPackedPositionChild(packed), false);
				return;
			}
			if (list.AdapterObject is IListAdapter adapter && !adapter.IsEnabled(position))
				return;
			list.PerformItemClick(rows[position], position, list.GetItemIdAtPosition(position));
		}

		static void LongPressRow(AdapterView list, int position)
		{
			var rows = list.Rows;
			if (position < 0 || position >= rows.Count)
				throw new CommandException("the list has no row " + position + " (0.." + (rows.Count - 1) + ")");
			if (list is ExpandableListView expandable)
			{
				expandable.LongPress(expandable.RowPositions[position], rows[position]);
				return;
			}
			list.PerformItemLongClick(rows[position], position, list.GetItemIdAtPosition(position), null);
		}

		static void ExpandableItem(ExpandableListView list, int group, int child, bool longPress)
		{
			var adapter = list.ExpandableListAdapter ?? throw new CommandException("the list is empty");
			if (group < 0 || group >= adapter.GroupCount)
				throw new CommandException("the list has no group " + group + " (0.." + (adapter.GroupCount - 1) + ")");
			var positions = list.RowPositions;
			var rows = list.Rows;
			long packed;
			if (child < 0)
				packed = ExpandableListView.GetPackedPositionForGroup(group);
			else
			{
				if (!list.IsGroupExpanded(group))
					throw new CommandException("group " + group + " is closed: tap it first (item ID " + group + ")");
				if (child >= adapter.GetChildrenCount(group))
					throw new CommandException("group " + group + " has no child " + child);
				packed = ExpandableListView.GetPackedPositionForChild(group, child);
			}
			var view = rows[positions.IndexOf(packed)];
			if (longPress)
				list.LongPress(packed, view);
			else if (child < 0)
				list.TapGroup(group, view);
			else
				list.TapChild(group, child, view);
		}

		// Menus, dialogs, keys

		static void Menu(string name)
		{
			var contextMenu = Env.ContextMenu;
			if (contextMenu != null)
			{
				var item = FindItem(contextMenu, name);
				var owner = Env.ContextMenuOwner;
				Env.ContextMenu = null;
				owner.OnMenuItemSelected(Activity.FeatureContextMenu, item);
				owner.OnContextMenuClosed(contextMenu);
				return;
			}
			if (TopDialog != null)
				throw new CommandException("a dialog is open: answer it with 'dialog ...' or 'back'");
			var activity = Top;
			var menu = activity.OptionsMenu;
			if (!activity.OnPrepareOptionsMenu(menu) || !menu.HasVisibleItems)
				throw new CommandException("the activity has no options menu");
			activity.OnMenuOpened(Activity.FeatureOptionsPanel, menu);
			var chosen = FindItem(menu, name);
			// A disabled item fails the command and closes the menu here; on Android, touching a
			// disabled item does nothing and the menu stays open.
			if (!chosen.IsEnabled)
			{
				activity.CloseOptionsMenu();
				throw new CommandException("menu item '" + name + "' is disabled");
			}
			activity.OptionsMenuOpen = false;
			activity.OnMenuItemSelected(Activity.FeatureOptionsPanel, chosen);
			activity.OnOptionsMenuClosed(menu);
		}

		static IMenuItem FindItem(Android.Views.Menu menu, string name)
		{
			var visible = menu.Items.Where(i => i.IsVisible).ToList();
			var item = visible.FirstOrDefault(i => Env.Resources.NameOf(i.ItemId) == name && Env.Resources.Lookup(i.ItemId) != null)
				?? visible.FirstOrDefault(i => name.StartsWith("#", StringComparison.Ordinal) && i.ItemId.ToString(CultureInfo.InvariantCulture) == name.Substring(1))
				?? visible.FirstOrDefault(i => i.Title == name)
				?? visible.FirstOrDefault(i => i.ItemId.ToString(CultureInfo.InvariantCulture) == name);
			return item ?? throw new CommandException("no menu item '" + name + "'");
		}

		static void DialogAction(string what)
		{
			if (Env.ContextMenu != null)
				throw new CommandException("a context menu is open: choose with 'menu ID' or close it with 'back'");
			var dialog = TopDialog ?? throw new CommandException("no dialog is open");
			var alert = dialog as AlertDialog;
			if (int.TryParse(what, NumberStyles.Integer, CultureInfo.InvariantCulture, out var position))
			{
				var list = alert?.ListView ?? throw new CommandException("the dialog has no list");
				TapRow(list, position);
				return;
			}
			if (alert == null)
				throw new CommandException("the dialog has no buttons");
			int which;
			switch (what.ToLowerInvariant())
			{
				case "positive": which = (int)DialogButtonType.Positive; break;
				case "negative": which = (int)DialogButtonType.Negative; break;
				case "neutral": which = (int)DialogButtonType.Neutral; break;
				default:
					var match = alert.Buttons.FirstOrDefault(b => string.Equals(b.Value.Text, what, StringComparison.OrdinalIgnoreCase));
					if (match.Value == null)
						throw new CommandException("the dialog has no button '" + what + "'");
					which = match.Key;
					break;
			}
			if (!alert.Buttons.ContainsKey(which))
				throw new CommandException("the dialog has no " + what + " button");
			alert.PressButton(which);
		}

		static void Back()
		{
			if (Env.ContextMenu != null)
			{
				var menu = Env.ContextMenu;
				Env.ContextMenu = null;
				Env.ContextMenuOwner?.OnContextMenuClosed(menu);
				return;
			}
			var dialog = TopDialog;
			if (dialog != null)
			{
				// A dialog that cannot be cancelled makes back fail here; on Android the back key
				// is then simply ignored.
				if (!dialog.Cancelable)
					throw new CommandException("the dialog cannot be cancelled: answer it with 'dialog ...'");
				dialog.Cancel();
				return;
			}
			var activity = Top;
			if (Env.Focus is AutoCompleteTextView auto && auto.IsPopupShowing && auto.RootView == activity.Content)
			{
				auto.DismissDropDown();
				return;
			}
			if (activity.OptionsMenuOpen)
			{
				activity.CloseOptionsMenu();
				return;
			}
			activity.OnBackPressed();
		}
	}
}
