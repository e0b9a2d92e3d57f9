/*
 * Shows users as rows with their icon, name and location.
 */
using Android.Content;
using Selbevio.Data;
using Selbevio.Data.Models;

namespace Selbevio.UI.Android.Adapters
{
	public class UsersListAdapter : BaseListModelAdapter<User, ListItemView>
	{
		public UsersListAdapter (Context context, ListModel<User> list) : base (context, list)
		{
		}
		
		protected override ListItemView CreateView (global::Android.Views.View.IOnClickListener activated_listener, global::Android.Views.View.IOnClickListener action_activated_listener)
		{
			return new ListItemView (context, activated_listener, action_activated_listener);
		}
		
		protected override void PopulateView (User model, ListItemView view)
		{
			view.SetImageUri (model.IconUri);
			// A null or empty location hides the second line.
			view.SetText (model.Name, model.Location);
		}
	}
}
