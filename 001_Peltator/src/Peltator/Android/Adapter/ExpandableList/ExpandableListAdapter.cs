/*
 * Shows a two-level list whose groups are Parent objects and whose children are the objects in
 * each Parent's ListChildren. Group and child rows both use the platform's one-line expandable
 * item layout, reusing the recycled view when one is given. Both take their text from
 * DisplayValue, which subclasses can override to format groups and children differently.
 */
using System;
using Android.Widget;
using Android.Content;
using Java.Lang;
using Android.Views;
using System.Collections.Generic;

namespace Peltator.Android.Adapter.ExpandableList
{
	public class ExpandableListAdapter : BaseExpandableListAdapter
	{
		protected Context m_context;
        protected List<Parent> m_Parent;
        protected LayoutInflater inflater;

        public ExpandableListAdapter(Context context, List<Parent> parent)
        {
            m_context = context;
            m_Parent = parent;
            inflater = LayoutInflater.From(context);
        }

        public override int GroupCount
        {
            get { return m_Parent.Count; }
        }

		public override int GetChildrenCount (int groupPosition)
		{
            // A position past the end or a null group yields zero children rather than an
            // exception.
            if (m_Parent.Count > groupPosition && m_Parent[groupPosition] != null)
            {
                return m_Parent[groupPosition].ListChildren.Count;
            }
            else
            { 
                return 0;
            }
		}

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return m_Parent[groupPosition];
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // The cast uses as, so a child that is not a Java object comes back as null.
            return m_Parent[groupPosition].ListChildren[childPosition] as Java.Lang.Object;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Only the child position is used, so the first child of every group gets the id 0.
            return childPosition;
        }

        public override bool HasStableIds
        {
            get { return true; }
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Inflating with the parent but attachToRoot false gives the row the parent's
                // layout parameters without adding it; the list view adds the returned row itself.
                convertView = inflater.Inflate(global::Android.Resource.Layout.SimpleExpandableListItem1, parent, false);
            }

            TextView textview = convertView.FindViewById<TextView>(global::Android.Resource.Id.Text1);
			textview.Text = DisplayValue(GetGroup(groupPosition));

            return convertView;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = inflater.Inflate(global::Android.Resource.Layout.SimpleExpandableListItem1, parent, false);
            }
            TextView textview = convertView.FindViewById<TextView>(global::Android.Resource.Id.Text1);
			textview.Text = DisplayValue(GetChild(groupPosition, childPosition));
            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
        //override in subclass
        public virtual string DisplayValue(object obj)
        {
            // For a Parent group this is its Title.
            return obj.ToString();
        }
	}
}
