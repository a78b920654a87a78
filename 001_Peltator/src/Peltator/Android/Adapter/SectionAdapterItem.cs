/*
 * Defines an abstract list row, built on LinearLayout, whose Text value subclasses must supply and
 * that only they can set; each constructor passes straight to the base layout.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Peltator.Android.Adapter
{
    abstract class SectionAdapterItem : LinearLayout
    {
        public abstract string Text { get; protected set; }

        public SectionAdapterItem(Context context) : base(context)
        {

        }

        public SectionAdapterItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        /// <summary>
        /// The Android runtime uses this constructor when it wraps an existing Java object from its
        /// handle.
        /// </summary>
        public SectionAdapterItem(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            
        }
    }
}
