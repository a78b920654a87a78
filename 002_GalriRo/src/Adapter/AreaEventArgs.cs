/*
 * Event data that carries one float area. The constructor sets it and the read-only Area property
 * returns it; nothing in this class changes it afterwards.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using log4net;
using Object = Java.Lang.Object;

using GalriRo.DataStructures;
using Android.Database;

namespace GalriRo.Adapter
{
    public class AreaEventArgs : System.EventArgs
    {
        private float _area;

        public AreaEventArgs(float area)
        {
            _area = area;
        }
        public float Area { get { return _area; } }
    }
      
}
