/*
 * Shows a home grid of destination tiles. Each tile view is keyed by a view interface type, and
 * tapping a tile raises DestinationActivated with that type for its subscribers, such as the
 * springboard presenter. SetDestinationEnabled updates a tile's state. On launch, intent extras
 * can ask for a gift card prompt or an error dialog. Saved instance state turns both off, so a
 * recreated activity does not show them again. When neither dialog is due, the subscription
 * monitor runs CheckAndNag for the current user.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Selbevio.MobileCarrier.Subscription;

namespace Selbevio.Activities
{
	/// <summary>
	/// With SingleTop, launching this activity while it is already on top reuses that instance
	/// instead of stacking another one.
	/// </summary>
	[Activity (Label = "Fernwave Selbevio", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden, WindowSoftInputMode = SoftInput.AdjustNothing)]
	internal class SpringboardActivity : BaseActivity, View.IOnClickListener, ISpringboardView
	{
		public static readonly string TAG = "SpringboardActivity";

		public event Action<object, Type> DestinationActivated;

		bool will_show_syrafen_gift_card_prompt;
		bool will_show_syrafen_error_dialog;
		
		/// <summary>
		/// Overridden to false so this screen opens without connectivity.
		/// </summary>
		protected override bool InternetRequired
		{
			get { return false; }
		}

		protected override void OnCreate (Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			
			SetContentView (Resource.Layout.springboard);

			// The header's search button raises the ISearchView destination, which has no tile in
			// the grid.
			HeaderView.SetHeaderButton(HeaderButton.Search);
			HeaderView.HeaderButtonActivated += (sender, e) =>
			{
				OnDestinationActivated(typeof(ISearchView));
			};	

			// check to see if we need to trigger the first visit to carrier gift card dialog
			if (Intent.Extras != null && Intent.Extras.ContainsKey("show_gift_card_dialog"))
				will_show_syrafen_gift_card_prompt = true;
			if (Intent.Extras != null && Intent.Extras.ContainsKey("show_error_dialog"))
				will_show_syrafen_error_dialog = true;

			// Saved state overrides the extras. A recreated activity receives the same intent
			// again, so without these flags the dialogs would reappear after every recreation.
			if (savedInstanceState != null && savedInstanceState.GetBoolean ("suppress_gift_card_dialog"))
				will_show_syrafen_gift_card_prompt = false;
			if (savedInstanceState != null && savedInstanceState.GetBoolean ("suppress_error_dialog"))
				will_show_syrafen_error_dialog = false;

			// The keys are the destination identifiers passed to DestinationActivated and
			// SetDestinationEnabled. Repeating a key would make the initializer throw.
			items = new Dictionary<Type, AndroidSpringboardItem>
			{
				{ typeof(ICollectionView),     new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.collection),      EnabledIcon = Resource.Drawable.collection_on,      DisabledIcon = Resource.Drawable.collection_off     } },
				{ typeof(IPlaylistsView),      new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.playlists),       EnabledIcon = Resource.Drawable.playlists_on,       DisabledIcon = Resource.Drawable.playlists_off      } },
				{ typeof(IQueueView),          new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.queue),           EnabledIcon = Resource.Drawable.queue_on,           DisabledIcon = Resource.Drawable.queue_off          } },
				{ typeof(IHeavyRotationView),  new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.heavyRotation),   EnabledIcon = Resource.Drawable.heavy_on,           DisabledIcon = Resource.Drawable.heavy_off          } },
				{ typeof(IActivityStreamView), new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.activity_stream), EnabledIcon = Resource.Drawable.friends_activity_on, DisabledIcon = Resource.Drawable.friends_activity_off} },
				{ typeof(IHistoryView),        new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.history),         EnabledIcon = Resource.Drawable.history_on,         DisabledIcon = Resource.Drawable.history_off        } },
				{ typeof(INewReleasesView),    new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.newReleases),     EnabledIcon = Resource.Drawable.new_on,             DisabledIcon = Resource.Drawable.new_off            } },
				{ typeof(ITopChartsView),      new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.top_charts),      EnabledIcon = Resource.Drawable.top_charts_on,      DisabledIcon = Resource.Drawable.top_charts_off     } },				  
				{ typeof(IRecommendedView),    new AndroidSpringboardItem { View = FindViewById<View>(Resource.Id.recommended),     EnabledIcon = Resource.Drawable.recommended_on,     DisabledIcon = Resource.Drawable.recommended_off    } }
			};
			
			// The activity itself listens to every tile and works out in OnClick which tile was
			// tapped.
			foreach (var item in items.Values)
			{
				item.View.SetOnClickListener(this);
			}
			
			presenters.Add(new SpringboardPresenter(this));
		    // The gift card prompt takes precedence over the error dialog. Only one of them is
		    // shown, and CheckAndNag is skipped whenever either is shown.
		    if (will_show_syrafen_gift_card_prompt) {
		        SubscriptionHelper.ShowSyrafenGiftCardDialog();
		    } else if (will_show_syrafen_error_dialog) {
		        var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes>(1);
		        buttons[DialogButtonType.OK] = new DialogButtonAttributes
		        {
		            Title = Selbevio.Localization.SelbevioCatalog.Ok,
		            Activated = (sender, e) => {
		                // Dismissing the error with OK turns SuppressNagEvents off on the
		                // subscription monitor.
		                Session.SubscriptionMonitor.SuppressNagEvents = false;
		            }
		        };

		        // The message is the string stored under the show_error_dialog extra; only the
		        // key's presence was checked earlier.
		        DialogManager.Show (Selbevio.Localization.SelbevioCatalog.ErrorString, Intent.Extras.GetString ("show_error_dialog"), buttons);
		    } else {
                Session.SubscriptionMonitor.CheckAndNag(Session.CurrentUser);
            }
		}
		
		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);

			// Both flags are written as true whether or not a dialog was shown, so any recreation
			// starts without either dialog.
			outState.PutBoolean ("suppress_gift_card_dialog", true);
			outState.PutBoolean ("suppress_error_dialog", true);
		}

		private void OnDestinationActivated (Type destination)
		{
			// A null destination, or no subscribers, is ignored without error.
			if (DestinationActivated != null && destination != null)
			{
				DestinationActivated (this, destination);
			}
		}			
				
		private IDictionary<Type, AndroidSpringboardItem> items;
		
		void View.IOnClickListener.OnClick (View view)
		{
			// This is a linear search by view reference over the tiles; a click from any view that
			// is not a tile does nothing.
			foreach (KeyValuePair<Type, AndroidSpringboardItem> pair in items)
			{
				Type destination = pair.Key;
				AndroidSpringboardItem item = pair.Value;
				
				if (item.View == view)
				{
					OnDestinationActivated (destination);
					break;
				}
			}
		}

		void ISpringboardView.SetDestinationEnabled (Type destination, bool active, bool enabled)
		{
			AndroidSpringboardItem item;
			// Unknown destination types are ignored. The active and enabled states are set
			// independently of each other.
			if (items.TryGetValue (destination, out item))
			{
				item.IsActive = active;
				item.IsEnabled = enabled;
			}
		}		
    }
}
