/*
 * Shows the list of sources with sync controls: a status header, a progress bar and a sync button,
 * all driven by a sync manager presenter. The presenter pushes status text, progress and button
 * state through the ISyncManagerView methods. It subscribes to taps through SyncButtonActivated,
 * which attaches handlers straight to the button's Click event. Rows come from a sync list adapter
 * inside the sync_list layout.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/sync", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden, WindowSoftInputMode = SoftInput.AdjustNothing)]	
	public class SyncManagerActivity : BaseListModelActivity<Source, ListItemView>, ISyncManagerView
	{
		/// <summary>
		/// The layout must contain the header_primary, header_secondary, progress and sync_button
		/// ids that OnCreate looks up.
		/// </summary>
		protected override int ListLayout
		{
			get { return Resource.Layout.sync_list; }
		}		

		protected override bool InternetRequired
		{
			get { return false; }
		}
		
		private TextView header_primary;
		private TextView header_secondary;
		private ProgressBar progress_bar;
		private Button sync_button;
		
		protected override void OnCreate(Bundle saveInstanceState)
		{
			base.OnCreate(saveInstanceState);
			
			header_primary   = FindViewById<TextView>(Resource.Id.header_primary);
			header_secondary = FindViewById<TextView>(Resource.Id.header_secondary);
			progress_bar     = FindViewById<ProgressBar>(Resource.Id.progress);
			sync_button      = FindViewById<Button>(Resource.Id.sync_button);

			presenters.Add(new SyncManagerPresenter(this));
		}

		protected override BaseListModelAdapter<Source, ListItemView> GetAdapter(ListModel<Source> list)
		{
			return new SyncListAdapter(this, list);
		}
	
		#region ISyncManagerView
		
		public void SetPrimaryStatusText (string primary)
		{
			header_primary.Text = primary;
		}
		
		public void SetSecondaryStatusText (string secondary)
		{
			header_secondary.Text = secondary;
		}
		
		/// <summary>
		/// When visible, the text is left-aligned next to the progress bar. When hidden, the bar is
		/// Gone so it takes no space, the text is centred, and the progress value is left as it
		/// was.
		/// </summary>
		public void SetProgress (bool visible, int progress)
		{
			if (visible)
			{
				header_primary.Gravity = header_secondary.Gravity = GravityFlags.Left;
				progress_bar.Visibility = ViewStates.Visible;
				progress_bar.Progress = progress;
			}
			else
			{
				header_primary.Gravity = header_secondary.Gravity = GravityFlags.CenterHorizontal;
				progress_bar.Visibility = ViewStates.Gone;
			}
		}
		
		/// <summary>
		/// Handlers go straight onto Click, so they receive the button as sender. Subscribing
		/// before OnCreate assigns sync_button would throw.
		/// </summary>
		public event EventHandler SyncButtonActivated
		{
			add { sync_button.Click += value; }
			remove { sync_button.Click -= value; }
		}
		
		public void SetSyncButtonEnabled (bool enabled)
		{
			sync_button.Enabled = enabled;	
		}
		
		public void SetSyncButtonText (string text)
		{
			sync_button.Text = text;
		}
		
		/// <summary>
		/// This is a no-op, so the given action is never stored or run.
		/// </summary>
		public void SetDragRefreshAction(Action action)
		{
            // drag disabled
		}
		#endregion

	}
}
