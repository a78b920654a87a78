/*
 * Single-line TextView that shows a long text when it fits the view's width and a short text
 * otherwise. Both texts can come from XML attributes, which the attribute-taking constructors
 * read, or be set in code. The choice between them is made again on every draw, so resizing the
 * view can switch the text that is shown.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GalriRo.CustomViews
{
	public class TwoTextView : TextView 
	{
		#region Properties
		/// <summary>
		/// Setting LongText also assigns Text at once, before OnDraw makes any width check.
		/// </summary>
		public string LongText
		{
			get
			{
				return m_LongText;
			}
			set
			{
				m_LongText = value;
				Text = value;
			}
		}
		public string ShortText {get; set;}
		private string m_LongText;
		#endregion

		#region CTors
		public TwoTextView(Context context) : base(context)
		{
			SetSingleLine(true);
		}
		
		public TwoTextView(Context context, IAttributeSet attrs) : base(context, attrs) 
		{
			SetSingleLine(true);
			ReadAttr(attrs);
		}
		
		public TwoTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) 
		{
			SetSingleLine(true);
			ReadAttr(attrs);
		}

		public TwoTextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			SetSingleLine(true);
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Only attributes present in the XML are visited, so a missing ShortText or LongText keeps
		/// its current value.
		/// </summary>
		private void ReadAttr(IAttributeSet attr)
		{
			TypedArray a = Context.ObtainStyledAttributes(attr, Resource.Styleable.TwoTextView);
			var count = a.IndexCount;
			for (int i = 0; i < count; ++i)
			{
				int attri = a.GetIndex(i);
				switch (attri)
				{
				case Resource.Styleable.TwoTextView_ShortText:
					ShortText = a.GetString(attri);
					break;
				case Resource.Styleable.TwoTextView_LongText:
					LongText = a.GetString(attri);
					break;
				}
			}
			a.Recycle();
		}
		#endregion

		protected override void OnDraw(Canvas canvas)
		{
			if (string.IsNullOrEmpty(LongText))
			{
				if (string.IsNullOrEmpty(ShortText))
				{
					base.OnDraw(canvas);
					return;
				}
				else
				{
					// When only ShortText is set, it becomes the long text as well. This pass
					// returns without calling base.OnDraw, and the Text change asks for a later
					// draw.
					LongText = ShortText;
					Text = ShortText;
					return;
				}
			}
			if (string.IsNullOrEmpty(ShortText))
			{
				Text = LongText;
				base.OnDraw(canvas);
				return;
			}
			// The paint's size is synced to TextSize so that both measurements match what will be
			// drawn.
			Paint.TextSize = TextSize;
			float longTextWidth = Paint.MeasureText(LongText);

			Rect bounds = new Rect();
			Paint.GetTextBounds (LongText, 0, LongText.Length, bounds);
			// LongText is kept only if Width exceeds both its measured advance and its bounds. For
			// example, with widths 180 and 178, a width of 200 keeps the long text and a width of
			// 170 shows ShortText.
			if (Width > bounds.Width () && Width > longTextWidth)
				Text = m_LongText;
			else
				Text = ShortText;

			base.OnDraw(canvas); 
		}


	}
}
