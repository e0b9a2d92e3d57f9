/*
 * Shows the queue as a list of ObjectModel items in ListItemView rows. A QueuePresenter is built
 * from the intent's "key" extra, and GetAdapter renders the list through a
 * PlaySequenceListAdapter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Content.PM;

using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Selbevio.Data.Models;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/queue", ConfigurationChanges=
		(ConfigChanges.Orientation |
		ConfigChanges.Keyboard |
		ConfigChanges.KeyboardHidden |
		ConfigChanges.ScreenSize |
		ConfigChanges.SmallestScreenSize), WindowSoftInputMode=SoftInput.AdjustPan)]			
	public class QueueActivity : BaseListModelActivity<Selbevio.Data.ObjectModel, ListItemView>, IQueueView
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// The presenter is added only after base.OnCreate has run. If the intent has no "key"
			// extra, GetStringExtra hands the presenter null.
			presenters.Add (new QueuePresenter (Intent.GetStringExtra("key"), this));
		}

		protected override Selbevio.UI.Android.Adapters.BaseListModelAdapter<Selbevio.Data.ObjectModel, ListItemView> GetAdapter (Selbevio.Data.Models.ListModel<Selbevio.Data.ObjectModel> list)
		{
			return new PlaySequenceListAdapter(this, list);
		}
	}
}
