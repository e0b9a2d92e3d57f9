/*
 * Lists users for one key and list type, both read from intent extras and handed to a
 * UsersPresenter, with rows bound through a UsersListAdapter.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Views;
using Android.Content.PM;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Android;

namespace Selbevio.Activities
{
	[Activity (
		Label = "@string/users_list",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden | ConfigChanges.FontScale,
		WindowSoftInputMode = SoftInput.AdjustResize
	)]
	public class UsersActivity :
		BaseListModelActivity<User, ListItemView>,
		IUsersView
	{
		protected override void OnCreate (Bundle saveInstanceState)
		{
			base.OnCreate (saveInstanceState);

			var key = Intent.GetStringExtra ("key");
			var list_type = Intent.GetStringExtra ("list_type");
			
			this.presenters.Add (new UsersPresenter (key, list_type, this));
		}
		
		/// <summary>
		/// Supplies the adapter for a user list model; each call wraps the given list in a new
		/// UsersListAdapter with this activity as context.
		/// </summary>
		protected override BaseListModelAdapter<User, ListItemView> GetAdapter (ListModel<User> list)
		{
			return new UsersListAdapter (this, list);
		}
	}
}
