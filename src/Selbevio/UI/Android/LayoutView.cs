/*
 * Base RelativeLayout for custom views that can inflate a layout resource and hold it as their
 * single child.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Selbevio.UI.Android
{
	public abstract class LayoutView : RelativeLayout
	{
		public LayoutView (Context context, int resource)
			: base (context)
		{
			// Inflated with no parent and then added as a child, so the root element's layout
			// attributes from the resource are not applied.
			var inflater = context.GetSystemService ("layout_inflater") as LayoutInflater;
			var child = inflater.Inflate(resource, null);
			AddView(child);
		}

		public LayoutView (Context context) : base (context)
		{
		}
		
		public LayoutView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
		
		public LayoutView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
	}
}
