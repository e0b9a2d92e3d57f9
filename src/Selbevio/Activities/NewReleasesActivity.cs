/*
 * Shows new album releases under a localized "New Releases" header title. A NewReleasesPresenter
 * built with only this view feeds the list, and the base class creates a NewReleasesListAdapter on
 * the first list it receives.
 */
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Hyena;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
	[Activity (Label="@string/new_releases", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class NewReleasesActivity : BaseListModelActivity <Album, ListItemView>, INewReleasesView
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The header title is set before the presenter is added, so it is in place before any
			// list arrives.
			this.HeaderView.SetTitle (Vernacular.Catalog.GetString ("New Releases", null));
			presenters.Add (new NewReleasesPresenter (this));
		}

		protected override BaseListModelAdapter<Album, ListItemView> GetAdapter (ListModel<Album> list)
		{
			return new NewReleasesListAdapter (this, list);
		}
	}
}
