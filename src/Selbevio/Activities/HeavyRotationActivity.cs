/*
 * Shows heavy-rotation items in a grid layout instead of the base list, with a presenter built
 * from the "key" extra. Clicks and long clicks come from the grid's own ItemClick and
 * ItemLongClick events. They are forwarded to the base class's item handlers, with the item looked
 * up in the most recent adapter. Handlers are detached before each new adapter and on destroy.
 */
using System;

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
	[Activity (Label = "@string/heavy_rotation", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class HeavyRotationActivity : BaseListModelActivity<ObjectModel, ListItemView>, IHeavyRotationView
	{
		private const string TAG = "HeavyRotationActivity";

		protected override int ListLayout {
			get {
				return Resource.Layout.listview_grid;
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			var contextKey = this.Intent.GetStringExtra ("key");

			presenters.Add (new HeavyRotationPresenter (contextKey, this, 12));			
		}

		protected override void OnDestroy ()
		{
			RemoveEventHandlers ();
			base.OnDestroy ();
		}

		private HeavyRotationListAdapter adapter;

		protected override BaseListModelAdapter<ObjectModel, ListItemView> GetAdapter (ListModel<ObjectModel> list)
		{
			// Detaching first keeps one subscription per event when GetAdapter runs again.
			// RemoveEventHandlers does nothing until an adapter exists, which is also the only
			// time handlers have been attached.
			RemoveEventHandlers();
			adapter = new HeavyRotationListAdapter (this, list);
			AddEventHandlers();
			return adapter;
		}

		private void RemoveEventHandlers ()
		{
			if (adapter != null) {
				this.AdapterView.ItemClick -= new EventHandler<ItemEventArgs> (adapterView_ItemClick);
				this.AdapterView.ItemLongClick -= new EventHandler<AdapterView.ItemLongClickEventArgs> (adapterView_ItemLongClick);
			}
		}

		private void AddEventHandlers ()
		{
			this.AdapterView.ItemClick += new EventHandler<ItemEventArgs> (adapterView_ItemClick);
			this.AdapterView.ItemLongClick += new EventHandler<AdapterView.ItemLongClickEventArgs> (adapterView_ItemLongClick);
		}

		private void adapterView_ItemLongClick (object sender, AdapterView.ItemLongClickEventArgs e)
		{
			// Setting Handled consumes the long press, so no normal click follows it.
			adapter_ItemActionActivated(this, e.Position, adapter[e.Position]);
			e.Handled = true;
		}

		private void adapterView_ItemClick (object sender, ItemEventArgs e)
		{
			adapter_ItemActivated(this, e.Position, adapter[e.Position]);
		}

		/// <summary>
		/// Orientation and size changes are in ConfigurationChanges, so the activity is not
		/// recreated, and the grid has to reread its column count from resources.
		/// </summary>
		public override void OnConfigurationChanged (Android.Content.Res.Configuration config)
		{
			(this.AdapterView as GridView).NumColumns = this.Resources.GetInteger (Resource.Integer.grid_columns);
			base.OnConfigurationChanged (config);
		}
	}
}
