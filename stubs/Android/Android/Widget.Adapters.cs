// Part of the stand-in for the Android framework (Mono.Android): adapters and the views that show them (lists, spinners, auto-complete).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// Android also has a fourth mode, MultipleModal (3), for checking rows in an action mode; this
	/// stub has no such value.
	/// </summary>
	public enum ChoiceMode
	{
		None = 0,
		Single = 1,
		Multiple = 2,
	}

	public enum PackedPositionType
	{
		Group = 0,
		Child = 1,
		Null = 2,
	}

	public interface IAdapter
	{
		int Count { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		bool HasStableIds { get; }
		int GetChildrenCount(int groupPosition);
		Java.Lang.Object GetGroup(int groupPosition);
		Java.Lang.Object GetChild(int groupPosition, int childPosition);
		long GetGroupId(int groupPosition);
		long GetChildId(int groupPosition, int childPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		bool IsChildSelectable(int groupPosition, int childPosition);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	/// <summary>Tells the views showing it when its data change.</summary>
	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> observers = new List<DataSetObserver>();

		protected BaseAdapter()
		{
		}

		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract int Count { get; }

		public virtual bool HasStableIds { get { return false; } }

		public virtual bool IsEmpty { get { return Count == 0; } }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			return GetView(position, convertView, parent);
		}

		public virtual bool AreAllItemsEnabled() { return true; }

		public virtual bool IsEnabled(int position) { return true; }

		public void RegisterDataSetObserver(DataSetObserver observer) { observers.Add(observer); }

		public void UnregisterDataSetObserver(DataSetObserver observer) { observers.Remove(observer); }

		public void NotifyDataSetChanged()
		{
			foreach (var observer in observers.ToList())
				observer.OnChanged();
		}

		public void NotifyDataSetInvalidated()
		{
			foreach (var observer in observers.ToList())
				observer.OnInvalidated();
		}
	}

	/// <summary>Shows objects as texts (their ToString) in a TextView layout; filters for auto-complete.</summary>
	public class ArrayAdapter : BaseAdapter
	{
		readonly List<object> objects;
		List<object> filtered;
		readonly int resource;
		readonly int fieldId;
		int dropDownResource;

		public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>())
		{
		}

		public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects)
		{
		}

		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
		{
			Context = context;
			this.resource = dropDownResource = resource;
			fieldId = textViewResourceId;
			this.objects = objects == null ? new List<object>() : objects.Cast<object>().ToList();
		}

		public Context Context { get; }

		IList<object> Visible { get { return filtered ?? objects; } }

		public override int Count { get { return Visible.Count; } }

		internal object ObjectAt(int position) { return Visible[position]; }

		public override Java.Lang.Object GetItem(int position)
		{
			return JavaObject.From(Visible[position]);
		}

		public override long GetItemId(int position) { return position; }

		public override bool HasStableIds { get { return false; } }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return ViewFor(position, convertView, parent, resource);
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			return ViewFor(position, convertView, parent, dropDownResource);
		}

		public void SetDropDownViewResource(int resource)
		{
			dropDownResource = resource;
		}

		View ViewFor(int position, View convertView, ViewGroup parent, int layout)
		{
			var view = convertView ?? LayoutInflater.From(Context).Inflate(layout, parent, false);
			var text = fieldId == 0 ? view as TextView : view.FindViewById(fieldId) as TextView;
			if (text == null)
				throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
			// For a null item, Android's ArrayAdapter throws because it calls toString on the
			// item; here the text is set to null instead.
			text.Text = Visible[position]?.ToString();
			return view;
		}

		public void Add(object item)
		{
			objects.Add(item);
			Changed();
		}

		public void Insert(object item, int index)
		{
			objects.Insert(index, item);
			Changed();
		}

		public void Remove(object item)
		{
			objects.Remove(item);
			Changed();
		}

		public void Clear()
		{
			objects.Clear();
			Changed();
		}

		public int GetPosition(object item) { return Visible.IndexOf(item); }

		void Changed()
		{
			// Android's ArrayAdapter keeps an active filter when items are added, inserted,
			// removed or cleared, and changes only the unfiltered list behind it; here every such
			// change drops the filter, so all objects show again.
			filtered = null;
			NotifyDataSetChanged();
		}

		/// <summary>Keeps the objects whose text, or one of its words, starts with the prefix.</summary>
		internal void ApplyFilter(string prefix)
		{
			// Android's ArrayAdapter filters on a worker thread and publishes the result later;
			// here the filter runs at once, and observers are told before the call returns.
			if (string.IsNullOrEmpty(prefix))
				filtered = null;
			else
			{
				var p = prefix.ToLowerInvariant();
				filtered = objects.Where(o =>
				{
					var text = (o?.ToString() ?? string.Empty).ToLowerInvariant();
					return text.StartsWith(p, StringComparison.Ordinal) || text.Split(' ').Any(w => w.StartsWith(p, StringComparison.Ordinal));
				}).ToList();
			}
			NotifyDataSetChanged();
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int resource) : base(context, resource)
		{
		}

		public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects?.ToList())
		{
		}

		public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects)
		{
		}

		public new T GetItem(int position) { return (T)ObjectAt(position); }

		public void Add(T item) { base.Add(item); }

		public void Insert(T item, int index) { base.Insert(item, index); }

		public void Remove(T item) { base.Remove(item); }

		public int GetPosition(T item) { return base.GetPosition(item); }
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		readonly List<DataSetObserver> observers = new List<DataSetObserver>();

		protected BaseExpandableListAdapter()
		{
		}

		protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract int GroupCount { get; }
		public abstract bool HasStableIds { get; }
		public abstract int GetChildrenCount(int groupPosition);
		public abstract Java.Lang.Object GetGroup(int groupPosition);
		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
		public abstract long GetGroupId(int groupPosition);
		public abstract long GetChildId(int groupPosition, int childPosition);
		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable(int groupPosition, int childPosition);

		public void RegisterDataSetObserver(DataSetObserver observer) { observers.Add(observer); }

		public void UnregisterDataSetObserver(DataSetObserver observer) { observers.Remove(observer); }

		public void NotifyDataSetChanged()
		{
			foreach (var observer in observers.ToList())
				observer.OnChanged();
		}

		public void NotifyDataSetInvalidated()
		{
			foreach (var observer in observers.ToList())
				observer.OnInvalidated();
		}
	}

	/// <summary>Wraps a plain object where a Java object is expected; its text is the object's.</summary>
	internal sealed class JavaObject : Java.Lang.Object
	{
		JavaObject(object value)
		{
			Value = value;
		}

		public object Value { get; }

		public static Java.Lang.Object From(object value)
		{
			if (value == null)
				return null;
			if (value is Java.Lang.Object java)
				return java;
			if (value is string s)
				return new Java.Lang.String(s);
			return new JavaObject(value);
		}

		public override string ToString() { return Value.ToString(); }
	}

	/// <summary>
	/// A view showing an adapter's items. Its rows are asked from the adapter when it is laid out
	/// (before the device shows or taps it), reusing the row that was at the same position.
	/// </summary>
	public abstract class AdapterView : ViewGroup
	{
		readonly RowObserver observer;
		bool rowsValid;

		protected AdapterView(Context context) : base(context)
		{
			observer = new RowObserver(this);
		}

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			observer = new RowObserver(this);
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;

		internal abstract IAdapter AdapterObject { get; }

		public virtual int Count { get { return AdapterObject?.Count ?? 0; } }

		/// <summary>
		/// This is a fixed -1 here, so lists never report a selection; Android's AdapterView tracks
		/// the selected position. Spinner overrides this property.
		/// </summary>
		public virtual int SelectedItemPosition { get { return -1; } }

		public Java.Lang.Object SelectedItem
		{
			get
			{
				int position = SelectedItemPosition;
				return position >= 0 && position < Count ? AdapterObject.GetItem(position) : null;
			}
		}

		public Java.Lang.Object GetItemAtPosition(int position)
		{
			// Android returns null for a negative position without asking the adapter, and
			// GetItemIdAtPosition likewise returns Long.MIN_VALUE; here a negative position is
			// passed on to the adapter.
			return AdapterObject?.GetItem(position);
		}

		public long GetItemIdAtPosition(int position)
		{
			return AdapterObject?.GetItemId(position) ?? long.MinValue;
		}

		/// <summary>Called instead of ItemClick when nobody listens (ListActivity's OnListItemClick).</summary>
		internal Action<int, View, long> ItemClickFallback { get; set; }

		public virtual bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick != null)
			{
				ItemClick(this, new ItemClickEventArgs(this, view, position, id));
				return true;
			}
			if (ItemClickFallback != null)
			{
				ItemClickFallback(position, view, id);
				return true;
			}
			return false;
		}

		/// <summary>A long press on a row: ItemLongClick, else the context menu the activity registered.</summary>
		internal bool PerformItemLongClick(View view, int position, long id, IContextMenuContextMenuInfo menuInfo)
		{
			if (ItemLongClick != null)
			{
				var args = new ItemLongClickEventArgs(this, view, position, id);
				ItemLongClick(this, args);
				if (args.Handled)
					return true;
			}
			return ContextMenuOwner != null && ContextMenuOwner.OpenContextMenuFor(this, menuInfo ?? new AdapterContextMenuInfo(view, position, id));
		}

		protected void OnItemSelected(View view, int position, long id)
		{
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
		}

		protected void OnNothingSelected()
		{
			NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
		}

		public override void AddView(View child, int index)
		{
			// Android throws UnsupportedOperationException from every addView and removeView form
			// of AdapterView; this stub throws NotSupportedException, and only from this overload
			// and RemoveAllViews.
			throw new NotSupportedException("addView(View, int) is not supported in AdapterView");
		}

		public override void RemoveAllViews()
		{
			throw new NotSupportedException("removeAllViews() is not supported in AdapterView");
		}

		/// <summary>Starts or stops listening to an adapter.</summary>
		internal void Watch(IAdapter oldAdapter, IAdapter newAdapter)
		{
			oldAdapter?.UnregisterDataSetObserver(observer);
			newAdapter?.RegisterDataSetObserver(observer);
			InvalidateRows();
		}

		internal void Watch(IExpandableListAdapter oldAdapter, IExpandableListAdapter newAdapter)
		{
			oldAdapter?.UnregisterDataSetObserver(observer);
			newAdapter?.RegisterDataSetObserver(observer);
			InvalidateRows();
		}

		internal virtual void OnDataChanged()
		{
			InvalidateRows();
		}

		internal void InvalidateRows()
		{
			rowsValid = false;
		}

		/// <summary>The rows as shown: asked from the adapter when they are out of date.</summary>
		internal IList<View> Rows
		{
			get
			{
				if (!rowsValid)
				{
					rowsValid = true;
					var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
					for (int i = ChildCount - 1; i >= 0; i--)
						RemoveViewAt(i);
					foreach (var row in BuildRows(old))
						base.AddView(row, -1);
				}
				return Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
			}
		}

		internal abstract IEnumerable<View> BuildRows(IList<View> oldRows);

		sealed class RowObserver : DataSetObserver
		{
			readonly AdapterView owner;

			public RowObserver(AdapterView owner)
			{
				this.owner = owner;
			}

			public override void OnChanged() { owner.OnDataChanged(); }

			public override void OnInvalidated() { owner.OnDataChanged(); }
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemLongClickEventArgs : ItemClickEventArgs
		{
			public ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
			{
			}

			public bool Handled { get; set; } = true;
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
			{
			}
		}

		public class NothingSelectedEventArgs : EventArgs
		{
			public NothingSelectedEventArgs(AdapterView parent)
			{
				Parent = parent;
			}

			public AdapterView Parent { get; }
		}

		public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
		{
			public AdapterContextMenuInfo(View targetView, int position, long id)
			{
				TargetView = targetView;
				Position = position;
				Id = id;
			}

			public View TargetView { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context)
		{
		}

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public abstract T Adapter { get; set; }

		internal override IAdapter AdapterObject { get { return Adapter; } }
	}

	/// <summary>A list whose rows can be checked (choice modes).</summary>
	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		ChoiceMode choiceMode;
		readonly SparseBooleanArray checkStates = new SparseBooleanArray();

		protected AbsListView(Context context) : base(context)
		{
		}

		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			switch (XmlAttributes.Of(attrs)?.Android("choiceMode"))
			{
				case "singleChoice": choiceMode = ChoiceMode.Single; break;
				case "multipleChoice": choiceMode = ChoiceMode.Multiple; break;
			}
		}

		public ChoiceMode ChoiceMode
		{
			get { return choiceMode; }
			set
			{
				choiceMode = value;
				checkStates.Clear();
				InvalidateRows();
			}
		}

		public SparseBooleanArray CheckedItemPositions
		{
			get { return choiceMode == ChoiceMode.None ? null : checkStates; }
		}

		public int CheckedItemCount
		{
			get { return Enumerable.Range(0, checkStates.Size()).Count(i => checkStates.ValueAt(i)); }
		}

		public bool IsItemChecked(int position)
		{
			return choiceMode != ChoiceMode.None && checkStates.Get(position);
		}

		public void SetItemChecked(int position, bool value)
		{
			if (choiceMode == ChoiceMode.None)
				return;
			if (choiceMode == ChoiceMode.Single && value)
				checkStates.Clear();
			if (choiceMode == ChoiceMode.Single && !value)
				checkStates.Delete(position);
			else
				checkStates.Put(position, value);
			InvalidateRows();
		}

		public void ClearChoices()
		{
			checkStates.Clear();
			InvalidateRows();
		}

		internal void ClearChecksForNewAdapter()
		{
			checkStates.Clear();
		}

		public override bool PerformItemClick(View view, int position, long id)
		{
			if (choiceMode == ChoiceMode.Multiple)
				SetItemChecked(position, !IsItemChecked(position));
			else if (choiceMode == ChoiceMode.Single)
				SetItemChecked(position, true);
			return base.PerformItemClick(view, position, id);
		}

		/// <summary>Rows that can show a check (check boxes, checked texts) show the list's check state.</summary>
		internal void ShowCheckState(View row, int position)
		{
			if (choiceMode == ChoiceMode.None)
				return;
			// Android sets the check of any Checkable row, and sets the activated state on other
			// rows; here only CheckedTextView and CompoundButton rows are updated, and other rows
			// are left as they are.
			if (row is CheckedTextView text)
				text.Checked = IsItemChecked(position);
			else if (row is CompoundButton button)
				button.Checked = IsItemChecked(position);
		}

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class ListView : AbsListView
	{
		IListAdapter adapter;

		public ListView(Context context) : base(context)
		{
		}

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var entries = XmlAttributes.Of(attrs)?.Android("entries");
			if (entries != null)
				Adapter = new ArrayAdapter<string>(context, Resource.Layout.SimpleListItem1, Env.Resources.GetStringArray(Env.Resources.ResolveReference(entries)));
		}

		public override IListAdapter Adapter
		{
			get { return adapter; }
			set
			{
				var old = adapter;
				adapter = value;
				ClearChecksForNewAdapter();
				Watch(old, value);
			}
		}

		internal override IEnumerable<View> BuildRows(IList<View> oldRows)
		{
			// Android's ListView makes views only for the rows on screen and reuses them by view
			// type; here a view is asked for every item at once, reusing the one that stood at the
			// same index.
			int count = adapter?.Count ?? 0;
			for (int i = 0; i < count; i++)
			{
				var row = adapter.GetView(i, i < oldRows.Count ? oldRows[i] : null, this);
				if (row.ParentGroup != null)
					row.ParentGroup.RemoveView(row);
				ShowCheckState(row, i);
				yield return row;
			}
		}
	}

	/// <summary>A list of groups that open to show their children.</summary>
	public class ExpandableListView : ListView
	{
		IExpandableListAdapter expandableAdapter;
		readonly HashSet<int> expanded = new HashSet<int>();

		public ExpandableListView(Context context) : base(context)
		{
		}

		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ChildClickEventArgs> ChildClick;
		public event EventHandler<GroupClickEventArgs> GroupClick;

		public override IListAdapter Adapter
		{
			// After SetAdapter has been called, Android returns the internal adapter that flattens
			// groups and children; this stub always gives null.
			get { return null; }
			set { throw new NotSupportedException("For ExpandableListView, use SetAdapter(IExpandableListAdapter) instead of Adapter"); }
		}

		public IExpandableListAdapter ExpandableListAdapter { get { return expandableAdapter; } }

		public void SetAdapter(IExpandableListAdapter adapter)
		{
			var old = expandableAdapter;
			expandableAdapter = adapter;
			expanded.Clear();
			Watch(old, adapter);
		}

		/// <summary>The rows shown: each group, and the children of open groups.</summary>
		public override int Count
		{
			get
			{
				if (expandableAdapter == null)
					return 0;
				int count = 0;
				for (int g = 0; g < expandableAdapter.GroupCount; g++)
					count += 1 + (expanded.Contains(g) ? expandableAdapter.GetChildrenCount(g) : 0);
				return count;
			}
		}

		internal override void OnDataChanged()
		{
			if (expandableAdapter != null)
				expanded.RemoveWhere(g => g >= expandableAdapter.GroupCount);
			base.OnDataChanged();
		}

		public bool ExpandGroup(int groupPos)
		{
			bool added = expanded.Add(groupPos);
			InvalidateRows();
			return added;
		}

		public bool CollapseGroup(int groupPos)
		{
			bool removed = expanded.Remove(groupPos);
			InvalidateRows();
			return removed;
		}

		public bool IsGroupExpanded(int groupPosition) { return expanded.Contains(groupPosition); }

		/// <summary>The packed positions of the rows, in order (see GetPackedPositionForChild).</summary>
		internal IList<long> RowPositions
		{
			get
			{
				var result = new List<long>();
				if (expandableAdapter == null)
					return result;
				for (int g = 0; g < expandableAdapter.GroupCount; g++)
				{
					result.Add(GetPackedPositionForGroup(g));
					if (expanded.Contains(g))
						for (int c = 0; c < expandableAdapter.GetChildrenCount(g); c++)
							result.Add(GetPackedPositionForChild(g, c));
				}
				return result;
			}
		}

		internal override IEnumerable<View> BuildRows(IList<View> oldRows)
		{
			var positions = RowPositions;
			var built = new HashSet<View>();
			for (int i = 0; i < positions.Count; i++)
			{
				var convert = i < oldRows.Count ? oldRows[i] : null;
				int g = GetPackedPositionGroup(positions[i]);
				bool isGroup = GetPackedPositionType(positions[i]) == PackedPositionType.Group;
				// Group and child rows are of different kinds: only a row of the same kind is reused.
				if (convert != null && (!rowKinds.TryGetValue(convert, out var kind) || kind != isGroup))
					convert = null;
				View row;
				if (isGroup)
					row = expandableAdapter.GetGroupView(g, expanded.Contains(g), convert, this);
				else
				{
					int c = GetPackedPositionChild(positions[i]);
					row = expandableAdapter.GetChildView(g, c, c == expandableAdapter.GetChildrenCount(g) - 1, convert, this);
				}
				rowKinds[row] = isGroup;
				if (row.ParentGroup != null)
					row.ParentGroup.RemoveView(row);
				built.Add(row);
				yield return row;
			}
			foreach (var stale in rowKinds.Keys.Where(v => !built.Contains(v)).ToList())
				rowKinds.Remove(stale);
		}

		readonly Dictionary<View, bool> rowKinds = new Dictionary<View, bool>();

		/// <summary>The device's tap on a group (opens or closes it) or on a child.</summary>
		internal void TapGroup(int groupPosition, View view)
		{
			if (GroupClick != null)
			{
				var args = new GroupClickEventArgs(this, view, groupPosition, expandableAdapter.GetGroupId(groupPosition));
				GroupClick(this, args);
				if (args.Handled)
					return;
			}
			// Android also raises GroupExpand and GroupCollapse here; this stub has no such
			// events.
			if (expanded.Contains(groupPosition))
				CollapseGroup(groupPosition);
			else
				ExpandGroup(groupPosition);
		}

		internal void TapChild(int groupPosition, int childPosition, View view)
		{
			ChildClick?.Invoke(this, new ChildClickEventArgs(this, view, groupPosition, childPosition, expandableAdapter.GetChildId(groupPosition, childPosition)));
		}

		internal bool LongPress(long packedPosition, View view)
		{
			int g = GetPackedPositionGroup(packedPosition);
			long id = GetPackedPositionType(packedPosition) == PackedPositionType.Child
				? expandableAdapter.GetChildId(g, GetPackedPositionChild(packedPosition))
				: expandableAdapter.GetGroupId(g);
			return PerformItemLongClick(view, RowPositions.IndexOf(packedPosition), id, new ExpandableListContextMenuInfo(view, packedPosition, id));
		}

		const long PackedChild = unchecked((long)0x8000000000000000L);
		const long PackedGroupMask = 0x7FFFFFFF00000000L;
		const long PackedChildMask = 0x00000000FFFFFFFFL;
		// No row: a value no group or child position packs to.
		const long PackedPositionValueNull = -1L;

		public static long GetPackedPositionForChild(int groupPosition, int childPosition)
		{
			return PackedChild | ((long)groupPosition << 32) & PackedGroupMask | (childPosition & PackedChildMask);
		}

		/// <summary>
		/// Android packs a group with its child bits at zero (group 2 gives 0x0000000200000000) and
		/// uses 0x00000000FFFFFFFF as its null value; here a group sets all child bits (group 2
		/// gives 0x00000002FFFFFFFF), and null is -1.
		/// </summary>
		public static long GetPackedPositionForGroup(int groupPosition)
		{
			return ((long)groupPosition << 32) & PackedGroupMask | PackedChildMask;
		}

		public static PackedPositionType GetPackedPositionType(long packedPosition)
		{
			if (packedPosition == PackedPositionValueNull)
				return PackedPositionType.Null;
			return (packedPosition & PackedChild) != 0 ? PackedPositionType.Child : PackedPositionType.Group;
		}

		public static int GetPackedPositionGroup(long packedPosition)
		{
			if (packedPosition == PackedPositionValueNull)
				return -1;
			return (int)((packedPosition & PackedGroupMask) >> 32);
		}

		public static int GetPackedPositionChild(long packedPosition)
		{
			if (packedPosition == PackedPositionValueNull || (packedPosition & PackedChild) == 0)
				return -1;
			return (int)(packedPosition & PackedChildMask);
		}

		public class ChildClickEventArgs : EventArgs
		{
			public ChildClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
			{
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				ChildPosition = childPosition;
				Id = id;
			}

			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public int ChildPosition { get; }
			public long Id { get; }
			public bool Handled { get; set; } = true;
		}

		public class GroupClickEventArgs : EventArgs
		{
			public GroupClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, long id)
			{
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				Id = id;
			}

			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public long Id { get; }
			public bool Handled { get; set; } = true;
		}

		public class ExpandableListContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
		{
			public ExpandableListContextMenuInfo(View targetView, long packedPosition, long id)
			{
				TargetView = targetView;
				PackedPosition = packedPosition;
				Id = id;
			}

			public View TargetView { get; }
			public long PackedPosition { get; }
			public long Id { get; }
		}
	}

	/// <summary>
	/// A drop-down choice. A new selection is reported (ItemSelected) after the current work is
	/// done, as the platform does at its next layout, and only when it differs from the last one reported.
	/// </summary>
	public class Spinner : AdapterView<ISpinnerAdapter>
	{
		/// <summary>
		/// Handlers can be added to the inherited ItemClick here; on Android, setting an item click
		/// listener on a Spinner throws.
		/// </summary>
		ISpinnerAdapter adapter;
		int selected = -1;
		int reported = -1;
		bool checkPosted;

		public Spinner(Context context) : base(context)
		{
		}

		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var a = XmlAttributes.Of(attrs);
			Prompt = a?.Text("prompt");
			var entries = a?.Android("entries");
			// For entries, Android's spinner also sets the drop-down resource to
			// SimpleSpinnerDropDownItem; here drop-down rows use SimpleSpinnerItem.
			if (entries != null)
				Adapter = new ArrayAdapter<string>(context, Resource.Layout.SimpleSpinnerItem, Env.Resources.GetStringArray(Env.Resources.ResolveReference(entries)));
		}

		public string Prompt { get; set; }

		public override ISpinnerAdapter Adapter
		{
			get { return adapter; }
			set
			{
				var old = adapter;
				adapter = value;
				Watch(old, value);
				selected = value != null && value.Count > 0 ? 0 : -1;
				reported = -1;
				PostSelectionCheck();
			}
		}

		public override int SelectedItemPosition { get { return selected; } }

		public long SelectedItemId { get { return selected >= 0 ? adapter.GetItemId(selected) : long.MinValue; } }

		public void SetSelection(int position)
		{
			SetSelection(position, false);
		}

		public void SetSelection(int position, bool animate)
		{
			selected = adapter == null || position < 0 || position >= adapter.Count ? -1 : position;
			InvalidateRows();
			PostSelectionCheck();
		}

		internal override void OnDataChanged()
		{
			int count = adapter?.Count ?? 0;
			if (selected >= count)
				selected = count - 1;
			if (selected < 0 && count > 0)
				selected = 0;
			base.OnDataChanged();
			PostSelectionCheck();
		}

		void PostSelectionCheck()
		{
			if (checkPosted)
				return;
			checkPosted = true;
			MainThread.Post(() =>
			{
				checkPosted = false;
				if (selected == reported)
					return;
				reported = selected;
				if (selected >= 0)
					OnItemSelected(Rows.FirstOrDefault(), selected, adapter.GetItemId(selected));
				else
					OnNothingSelected();
			});
		}

		/// <summary>The row shown in the closed spinner: the selected item's view.</summary>
		internal override IEnumerable<View> BuildRows(IList<View> oldRows)
		{
			if (adapter == null || selected < 0)
				yield break;
			var row = adapter.GetView(selected, oldRows.FirstOrDefault(), this);
			if (row.ParentGroup != null)
				row.ParentGroup.RemoveView(row);
			yield return row;
		}

		/// <summary>The entries of the opened drop-down, as texts.</summary>
		internal IEnumerable<View> DropDownRows()
		{
			int count = adapter?.Count ?? 0;
			for (int i = 0; i < count; i++)
				yield return adapter.GetDropDownView(i, null, this);
		}
	}

	/// <summary>A text field offering the adapter's matching entries while typing.</summary>
	public class AutoCompleteTextView : EditText
	{
		IListAdapter adapter;
		bool blockCompletion;

		public AutoCompleteTextView(Context context) : base(context)
		{
		}

		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Threshold = XmlAttributes.Of(attrs)?.Int("completionThreshold", 2) ?? 2;
		}

		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

		/// <summary>
		/// Android raises a threshold of zero or less to 1; this setter keeps any value, and below
		/// 1 even empty text passes the length check.
		/// </summary>
		public int Threshold { get; set; } = 2;

		public IListAdapter Adapter
		{
			get { return adapter; }
			set
			{
				adapter = value;
				IsPopupShowing = false;
			}
		}

		public bool IsPopupShowing { get; private set; }

		public void ShowDropDown()
		{
			IsPopupShowing = adapter != null && adapter.Count > 0;
		}

		public void DismissDropDown()
		{
			IsPopupShowing = false;
		}

		internal override void OnTextChanged(int start, int before, int after)
		{
			base.OnTextChanged(start, before, after);
			if (blockCompletion || adapter == null)
				return;
			// Android filters any Filterable adapter on a worker thread; here only an ArrayAdapter
			// is filtered, at once, and other adapters show all their items.
			if (Text.Length >= Threshold)
			{
				(adapter as ArrayAdapter)?.ApplyFilter(Text);
				IsPopupShowing = IsFocused && adapter.Count > 0;
			}
			else
				IsPopupShowing = false;
		}

		/// <summary>The device's tap on an entry of the drop-down.</summary>
		internal void TapDropDownItem(int position, View view)
		{
			var item = adapter.GetItem(position);
			blockCompletion = true;
			try
			{
				Text = item?.ToString() ?? string.Empty;
			}
			finally
			{
				blockCompletion = false;
			}
			IsPopupShowing = false;
			// Android passes the drop-down's list view as the parent; here it is null.
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, view, position, adapter.GetItemId(position)));
		}
	}
}
