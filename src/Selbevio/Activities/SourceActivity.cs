/*
 * Lists the tracks of one source under a header row and forwards header and shuffle gestures to a
 * source list presenter. OnCreate wires the header's action button to the ActionActivated event,
 * and a long press on the header does the same when there is no action bar. It then builds the
 * presenter from the type, key and synced-only intent extras. When the base activity asks for an
 * adapter, GetAdapter may add a shuffle row and returns a track adapter that uses the
 * display_artists flag set through SetDisplayArtists.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Widget;
using Android.Graphics;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.UI.Android;
using Selbevio.UI.Presenters;
using Selbevio.UI.Android.Adapters;

namespace Selbevio.Activities
{
    [Activity(Label = "@string/source", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden, WindowSoftInputMode = Android.Views.SoftInput.AdjustNothing)]
    public class SourceActivity : BaseListModelActivity<Track, ListItemView>, ISourceListView
    {
        private ListItemView header;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
			
			header = FindViewById<ListItemView>(Resource.Id.header_view);
			header.Visibility = ViewStates.Visible;

            var button = header.FindViewById<ImageButton>(Resource.Id.ib_action);
            button.Click += (s, e) =>
            {
                RaiseSourceViewActionActivated();
            };

            // Without an action bar, a long press on the header does the same as the action
            // button, and the press is marked handled.
            if(!SupportsActionBar)
            {
                header.LongClick += (o, args) =>
                {
                    RaiseSourceViewActionActivated();
                    args.Handled = true;
                };
            }
			
			// Convert.ToBoolean turns a missing extra (null) into false and accepts "true" or
			// "false" in any letter case; any other text throws a FormatException.
			presenters.Add(new SourceListPresenter<ISourceListView>(Intent.GetStringExtra (NavigationManager.EXTRAS_TYPE),
			                                Intent.GetStringExtra (NavigationManager.EXTRAS_KEY),
			                                Convert.ToBoolean(Intent.GetStringExtra (NavigationManager.EXTRAS_SYNCED_ONLY)),
			                                this));
        }

        /// <summary>
        /// The shuffle row is added only to a ListView with at least two streamable tracks. The
        /// loop stops at the second one it finds: if only tracks 1 and 3 of 50 can stream, it stops
        /// at track 3.
        /// </summary>
        protected override BaseListModelAdapter<Track, ListItemView> GetAdapter(ListModel<Track> list)
        {
            if (AdapterView is ListView)
            {
                int streamable_tracks = 0;

                foreach (var track in list)
                {
                    if (track.CanStream)
                    {
                        streamable_tracks++;
                        if (streamable_tracks > 1) break;
                    }
                }

                if (streamable_tracks > 1)
                {
                    var shuffle_item = new ListItemView(this, Resource.Layout.all_shuffle, new ShuffleOnClickListener(this));
                    ((ListView)AdapterView).AddHeaderView(shuffle_item);
                }
            }

            // display_artists is read when the adapter is created, so SetDisplayArtists only
            // affects adapters built after it is called.
            return new TrackListAdapter(this, list, SourceContextForTracks, display_artists);
        }

        /// <summary>
        /// A Java-backed listener is used because ListItemView takes a View.IOnClickListener; a
        /// click raises the owning activity's ShuffleActivated subscribers.
        /// </summary>
        private class ShuffleOnClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private SourceActivity activity;
            public ShuffleOnClickListener(SourceActivity activity)
            {
                this.activity = activity;
            }
            public void OnClick(View view)
            {
                if (activity.shuffle_activated != null)
                {
                    activity.shuffle_activated(this, EventArgs.Empty);
                }
            }
        }

        #region ISourceView

        /// <summary>
        /// Explicit interface events are backed by private fields so the header handlers and the
        /// shuffle listener can raise them directly.
        /// </summary>
        event EventHandler ISourceView.ActionActivated
        {
            add { this.source_action_activated += value; }
            remove { this.source_action_activated -= value; }
        }

        event  EventHandler source_action_activated;
       
        private void RaiseSourceViewActionActivated()
        {
            if (source_action_activated != null)
            {
                source_action_activated(this, EventArgs.Empty);
            }
        }

        event EventHandler ISourceView.ShuffleActivated
        {
            add { this.shuffle_activated += value; }
            remove { this.shuffle_activated -= value; }
        }

        event EventHandler shuffle_activated;

        public void SetImageUri(Uri uri)
        {
            header.SetImageUri(uri);
        }

        public void SetText(String primary, String secondary, String teriary)
        {
            header.SetText(primary, secondary, teriary);
        }


		public void SetSource (Source source)
		{
			header.SetSource (source);
		}

        bool display_artists;

        public void SetDisplayArtists(bool display_artists)
        {
            this.display_artists = display_artists;
        }
		#endregion
    }


}
