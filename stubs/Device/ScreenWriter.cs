// Part of the stand-in device: draws the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.App;
using Android.Graphics;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
	/// <summary>
	/// One line per view: its type, id name, text (or hint) and state, indented by depth. Lists,
	/// spinners and tables show their rows with positions; then the options menu, an open dialog
	/// or context menu.
	/// </summary>
	internal sealed class ScreenWriter
	{
		readonly StringBuilder output = new StringBuilder();

		public string Write()
		{
			var activity = Env.TopActivity;
			if (activity == null)
			{
				Line(0, "(no activity on screen: the app has ended)");
				return output.ToString();
			}
			var canvas = new Canvas();
			activity.Content.DrawTree(canvas);
			Line(0, "== " + activity.Title + " (" + activity.GetType().Name + ") ==");
			for (int i = 0; i < activity.Content.ChildCount; i++)
				WriteView(activity.Content.GetChildAt(i), 0, null);
			var menu = activity.OptionsMenu.Items.Where(item => item.IsVisible).ToList();
			if (menu.Count > 0)
				Line(0, "menu: " + string.Join(" | ", menu.Select(MenuItemText)));
			foreach (var dialog in Env.Dialogs.Where(d => d.IsShowing && (d.Owner == activity || d.Owner == null)).ToList())
				WriteDialog(dialog, canvas);
			if (Env.ContextMenu != null)
			{
				Line(0, "-- context menu" + (Env.ContextMenu.HeaderTitle == null ? "" : " " + Quote(Env.ContextMenu.HeaderTitle)) + " --");
				foreach (var item in Env.ContextMenu.Items.Where(i => i.IsVisible))
					Line(1, MenuItemText(item));
			}
			return output.ToString();
		}

		static string MenuItemText(IMenuItem item)
		{
			var name = Env.Resources.Lookup(item.ItemId) != null ? Env.Resources.NameOf(item.ItemId) : "#" + item.ItemId.ToString(CultureInfo.InvariantCulture);
			return name + " " + Quote(item.Title) + (item.IsEnabled ? "" : " [disabled]");
		}

		void WriteDialog(Dialog dialog, Canvas canvas)
		{
			dialog.Root.DrawTree(canvas);
			Line(0, "-- dialog" + (dialog.TitleText == null ? "" : " " + Quote(dialog.TitleText)) + (dialog.Cancelable ? "" : " (not cancelable)") + " --");
			var alert = dialog as AlertDialog;
			if (alert?.Message != null)
				Line(1, "message " + Quote(alert.Message));
			if (dialog is ProgressDialog progress)
				Line(1, progress.Indeterminate || progress.Style == ProgressDialogStyle.Spinner
					? "progress (busy)"
					: "progress " + progress.Progress + "/" + progress.Max);
			for (int i = 0; i < dialog.Root.ChildCount; i++)
			{
				var child = dialog.Root.GetChildAt(i);
				if (alert != null && child == alert.ListView)
					WriteRows(alert.ListView, 1);
				else
					WriteView(child, 1, null);
			}
			if (alert != null && alert.Buttons.Count > 0)
				Line(1, "buttons: " + string.Join(" | ", alert.Buttons.OrderByDescending(b => b.Key).Select(b => ButtonName(b.Key) + " " + Quote(b.Value.Text))));
		}

		static string ButtonName(int which)
		{
			switch ((DialogButtonType)which)
			{
				case DialogButtonType.Positive: return "positive";
				case DialogButtonType.Negative: return "negative";
				case DialogButtonType.Neutral: return "neutral";
				default: return which.ToString(CultureInfo.InvariantCulture);
			}
		}

		void WriteView(View view, int depth, string prefix)
		{
			var line = new StringBuilder();
			if (prefix != null)
				line.Append(prefix).Append(' ');
			line.Append(view.GetType().Name);
			var name = IdName(view.Id);
			if (name != null)
				line.Append(' ').Append(name);
			AppendContent(view, line);
			if (view.Visibility == ViewStates.Gone)
				line.Append(" [gone]");
			else if (view.Visibility == ViewStates.Invisible)
				line.Append(" [invisible]");
			if (!view.Enabled)
				line.Append(" [disabled]");
			if (Env.Focus == view)
				line.Append(" [focused]");
			if (prefix != null && view.BackgroundColor?.A > 0)
				line.Append(" [highlighted]");
			Line(depth, line.ToString());
			if (view.Visibility != ViewStates.Visible)
				return;
			switch (view)
			{
				case DatePicker _:
				case TimePicker _:
					return;
				case Spinner spinner:
					int position = 0;
					foreach (var entry in spinner.DropDownRows())
					{
						Line(depth + 1, "[" + position + "] " + RowText(entry) + (position == spinner.SelectedItemPosition ? " (selected)" : ""));
						position++;
					}
					return;
				case AdapterView list:
					WriteRows(list, depth + 1);
					return;
				case AutoCompleteTextView auto when auto.IsPopupShowing:
					for (int i = 0; i < auto.Adapter.Count; i++)
						Line(depth + 1, "drop-down [" + i + "] " + Quote(auto.Adapter.GetItem(i)?.ToString()));
					return;
				case ViewGroup group:
					bool table = view is TableLayout || view.GetType().Name.Contains("Table") && !(view is TableRow);
					for (int i = 0; i < group.ChildCount; i++)
						WriteView(group.GetChildAt(i), depth + 1, table ? "[" + i + "]" : null);
					return;
			}
		}

		void WriteRows(AdapterView list, int depth)
		{
			var rows = list.Rows;
			var expandable = list as ExpandableListView;
			var positions = expandable?.RowPositions;
			var choices = list as AbsListView;
			for (int i = 0; i < rows.Count; i++)
			{
				string label;
				if (expandable != null)
				{
					int g = ExpandableListView.GetPackedPositionGroup(positions[i]);
					int c = ExpandableListView.GetPackedPositionChild(positions[i]);
					label = c < 0
						? "[" + g + "]" + (expandable.ExpandableListAdapter.GetChildrenCount(g) == 0 ? "" : expandable.IsGroupExpanded(g) ? " (-)" : " (+)")
						: "  [" + g + "." + c + "]";
				}
				else
				{
					label = "[" + i + "]";
					if (choices != null && choices.ChoiceMode != ChoiceMode.None)
						label += choices.IsItemChecked(i) ? " [x]" : " [ ]";
				}
				Line(depth, label + " " + RowText(rows[i]));
			}
			if (rows.Count == 0)
				Line(depth, "(empty)");
		}

		/// <summary>A row as one line: the texts it shows, and the state of its check boxes.</summary>
		static string RowText(View row)
		{
			var parts = new List<string>();
			Collect(row, parts);
			return parts.Count == 0 ? "(" + row.GetType().Name + ")" : string.Join(" | ", parts);
		}

		static void Collect(View view, List<string> parts)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			if (view is CompoundButton button)
				parts.Add((button.Checked ? "[x] " : "[ ] ") + Quote(button.Text));
			else if (view is TextView text)
			{
				if (!string.IsNullOrEmpty(text.Text))
					parts.Add(Quote(Shown(text)));
			}
			else if (view is ViewGroup group && !(view is AdapterView))
				for (int i = 0; i < group.ChildCount; i++)
					Collect(group.GetChildAt(i), parts);
		}

		static void AppendContent(View view, StringBuilder line)
		{
			switch (view)
			{
				case DatePicker date:
					line.Append(' ').Append(date.DateTime.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture));
					break;
				case TimePicker time:
					line.Append(' ').Append(((int)time.CurrentHour).ToString("00")).Append(':').Append(((int)time.CurrentMinute).ToString("00"));
					break;
				case CompoundButton button:
					line.Append(button.Checked ? " [x]" : " [ ]");
					if (!string.IsNullOrEmpty(button.Text))
						line.Append(' ').Append(Quote(button.Text));
					break;
				case CheckedTextView checkedText:
					line.Append(checkedText.Checked ? " [x] " : " [ ] ").Append(Quote(checkedText.Text));
					break;
				case TextView text:
					if (!string.IsNullOrEmpty(text.Text) || !(text is EditText) || text.Hint == null)
						line.Append(' ').Append(Quote(Shown(text)));
					if (string.IsNullOrEmpty(text.Text) && text.Hint != null)
						line.Append(" hint ").Append(Quote(text.Hint));
					break;
				case ImageView image:
					if (image.ContentDescription != null)
						line.Append(' ').Append(Quote(image.ContentDescription));
					else if (image.Drawable != null)
						line.Append(" @").Append(image.Drawable);
					break;
				case ProgressBar progress:
					line.Append(progress.Indeterminate ? " (busy)" : " " + progress.Progress + "/" + progress.Max);
					break;
				case AdapterView list when !(list is Spinner):
					line.Append(" (" + list.Rows.Count + " rows)");
					break;
			}
		}

		static string Shown(TextView text)
		{
			return text.IsPassword ? new string('•', text.Text.Length) : text.Text;
		}

		static string IdName(int id)
		{
			if (id == View.NoId)
				return null;
			var entry = Env.Resources.Lookup(id);
			return entry != null ? entry.Name : "#" + id.ToString(CultureInfo.InvariantCulture);
		}

		static string Quote(string text)
		{
			return "\"" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
		}

		void Line(int depth, string text)
		{
			output.Append(' ', depth * 2).Append(text).Append(Environment.NewLine);
		}
	}
}
