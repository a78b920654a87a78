/*
 * Holds one group for the expandable list: a title and a list of child objects. It derives from
 * the Java object type so GetGroup can return it directly, and a new one starts with an empty
 * title and an empty, non-null child list.
 */
using System;
using System.Collections.Generic;
using Java.Lang;

namespace Peltator.Android.Adapter.ExpandableList
{
    public class Parent : Java.Lang.Object
    {
        private string m_Title;
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        private List<object> m_ListChildren;
        public List<object> ListChildren
        {
            get { return m_ListChildren; }
            set{ m_ListChildren = value;}
        }

        public Parent()
        {
            
            m_Title = "";
            m_ListChildren = new List<object>();
        }


        public override string ToString()
        {
            return m_Title;
        }
    }
}
