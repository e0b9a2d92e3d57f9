/*
 * Shows the artists of the collection named by the "key" intent extra, through a
 * CollectionPresenter and a CollectionListAdapter that is created on the first list.
 * InternetRequired is overridden to false, and fast scrolling is turned on for the list.
 */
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
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/collection", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class CollectionActivity : BaseListModelActivity<Artist, ListItemView>, ICollectionView
	{
		protected override bool InternetRequired {
			get {
				return false;
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Fast scroll is enabled before the presenter is added, so it is in place before any
			// list is set.
			this.AdapterView.FastScrollEnabled = true;

			var contextKey = this.Intent.GetStringExtra ("key");
			
			presenters.Add (new CollectionPresenter (contextKey, this));
		}

		protected override BaseListModelAdapter<Artist, ListItemView> GetAdapter (ListModel<Artist> list)
		{
			return new CollectionListAdapter (this, list);
		}
	}
}
