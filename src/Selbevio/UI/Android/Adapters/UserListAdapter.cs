/*
 * Lists navigation destinations, each identified by a view interface type, and shows one localized
 * title per row.
 */
using System;
using Android.Content;
using Selbevio.UI.Views;

namespace Selbevio.UI.Android.Adapters
{
	public class UserListAdapter : BaseListAdapter<Type, ListItemView>
	{
		private readonly Type[] destinations;
		
		public UserListAdapter (Context context, Type[] destinations) : base (context)
		{
			this.destinations = destinations;
		}

		/// <summary>
		/// No bounds check beyond the array's own, which throws on an index outside 0..Length-1.
		/// </summary>
		public override Type this [int position] {
			get {
				return destinations[position];
			}
		}

		public override int Count {
			get {
				return destinations.Length;
			}
		}
		
		/// <summary>
		/// Types other than the four named ones fall back to Type.ToString(), the full type name.
		/// </summary>
		private string GetTitle (Type destination)
		{
			if (destination == typeof (IHeavyRotationView)) {
				return Vernacular.Catalog.GetString ("Heavy Rotation");
			}
			
			if (destination == typeof (IActivityStreamView)) {
				return Vernacular.Catalog.GetString ("Recent Activity");
			}
			
			if (destination == typeof (IQueueView)) {
				return Vernacular.Catalog.GetString ("Queue");
			}
			
			if (destination == typeof (IHistoryView)) {
				return Vernacular.Catalog.GetString ("History");
			}

			return destination.ToString ();
		}

		protected override ListItemView CreateView (global::Android.Views.View.IOnClickListener activated_listener, global::Android.Views.View.IOnClickListener action_activated_listener)
		{
			return new ListItemView (context, activated_listener, action_activated_listener);
		}

		protected override void PopulateView (Type type, ListItemView view)
		{
			// The one-argument SetText hides the secondary and tertiary lines.
			view.SetText (GetTitle (type));
		}
	}
}
