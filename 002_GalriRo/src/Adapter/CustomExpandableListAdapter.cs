/*
 * Expandable list adapter that draws each child row as two text columns from the child's text.
 * Grouping, data lookup and the inflater come from the base adapter. Recycled rows reuse the
 * TextViews cached in the row's Tag.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Peltator.Android.Adapter.ExpandableList;

namespace GalriRo.Adapter
{
	public class CustomExpandableListAdapter : ExpandableListAdapter
	{
			public CustomExpandableListAdapter(Context context,  List<Parent> parent) : base(context, parent)
			{}

			public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
					{
							View v = null;
							Holder holder = null;
							// A new row is inflated only when no recycled view is offered. The
							// holder keeps both TextViews so that later calls skip FindViewById.
							if (convertView == null)
							{
								v = inflater.Inflate(Resource.Layout.parcel_expanded_item_layout, parent, false);
								holder = new Holder();
								holder.firstColumn = v.FindViewById<TextView>(Resource.Id.first_column);
								holder.secondColumn = v.FindViewById<TextView>(Resource.Id.second_column);
								v.Tag = holder;
							}
							else
							{
								v = convertView;
								holder = (Holder)convertView.Tag;                  
							}
							// The child's text must contain '|'. For example, "Bed 3|12.5" gives
							// the columns "Bed 3" and "12.5". Any part after a second '|' is not
							// shown.
							string[] child = GetChild(groupPosition, childPosition).ToString().Split('|');
							holder.firstColumn.Text = child[0];
							holder.secondColumn.Text = child[1];
							return v;
					}

			private class Holder : Java.Lang.Object
			{
					public TextView firstColumn;
					public TextView secondColumn;
			}
	}
}
