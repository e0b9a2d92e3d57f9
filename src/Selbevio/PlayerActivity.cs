/*
 * Runs the now-playing screen, where a main flipper switches between two children and a button
 * flipper stays in step with it. The play, next, previous, collapse, shuffle and repeat events
 * hand their subscriptions straight to the button Click events, and seek events are raised by a
 * nested listener. The list adapter is created by the first SetList or AddRangeToList and reused
 * after that, with its item events raised again using this activity as sender. A PlayerPresenter
 * built with this view in OnCreate subscribes to these events and calls the setters. Scroll state
 * from the list's scroll listener holds back automatic scrolling in SetCurrentTrackIndex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;
using Android.Util;

using Selbevio.Activities;
using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;
using Selbevio.Util;

namespace Selbevio {
[Activity (Label = "@string/now_playing", LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
    WindowSoftInputMode = SoftInput.AdjustPan,
    Theme = "@style/Theme.SelbevioPlayer.Oi")]
public class PlayerActivity : BaseContextMenuActivity, IPlayerView, ISourceListView, AbsListView.IOnScrollListener {

    /// <summary>
    /// Log tag for the warning in SeekPositionChangeListener.
    /// </summary>
    private const string TAG = "PlayerActivity";

    /// <summary>
    /// After the list stops scrolling, SetCurrentTrackIndex waits this long before it scrolls to
    /// the playing track again.
    /// </summary>
    private static readonly TimeSpan scrolled_within_threshold = TimeSpan.FromSeconds (5);

// ************************************************************************************************
// Widgets

    private ViewFlipper main_view_flipper;
    /// <summary>
    /// OnButtonFlipperClicked always sets this to the same child index as main_view_flipper.
    /// </summary>
    private ViewFlipper button_flipper;
    private AsyncImageView album_art;

    private ListItemView header;
    private ListView list_view;
    private ProgressBar loading_indicator;

    private ImageButton play_button;
    private TextView current_time_text, remaining_time_text;
    private SeekBar seek_bar;
    private ImageButton shuffle_button, repeat_mode_button;

    private TextView track_name_text;
    private TextView artist_name_text;

    private TextView track_name_songinfo_text;
    private TextView artist_name_songinfo_text;
    private TextView album_name_songinfo_text;
    private AsyncImageView toggle_artwork;

    /// <summary>
    /// True while the list is touch-scrolling or flinging, set by OnScrollStateChanged.
    /// </summary>
    private bool is_list_view_scrolling;
    /// <summary>
    /// UTC time the list last went idle. It starts at DateTime.MinValue, and OnNextPreviousClicked
    /// resets it there, so the five-second check passes.
    /// </summary>
    private DateTime last_list_view_scroll_time;

    /// <summary>
    /// Hands the queue list to the base class as the view used for context menus.
    /// </summary>
    protected override View ContextMenuView {
        get { return list_view; }
    }

    /// <summary>
    /// SetContentView must run before the FindViewById calls, and every later member relies on the
    /// widget fields filled in here.
    /// </summary>
    protected override void OnCreate (Bundle bundle) {
        base.OnCreate (bundle);

        SetContentView (Resource.Layout.player_activity);
        // Makes the hardware volume keys adjust the music stream while this screen is shown.
        VolumeControlStream = Android.Media.Stream.Music;

        // Widgets.
        main_view_flipper = FindViewById<ViewFlipper> (Resource.Id.main_view_flipper);
        button_flipper = FindViewById<ViewFlipper> (Resource.Id.button_flipper);

        album_art = FindViewById<AsyncImageView> (Resource.Id.album_art);

        header = FindViewById<ListItemView> (Resource.Id.header);
        list_view = FindViewById<ListView> (Resource.Id.list_view);
        // Sends scroll state changes to OnScrollStateChanged, which feeds the auto-scroll
        // throttle.
        list_view.SetOnScrollListener (this);
        loading_indicator = FindViewById<ProgressBar> (Resource.Id.loading_indicator);

        play_button = FindViewById<ImageButton> (Resource.Id.play_button);

        current_time_text = FindViewById<TextView> (Resource.Id.current_time_text);
        remaining_time_text = FindViewById<TextView> (Resource.Id.remaining_time_text);
        seek_bar = FindViewById<SeekBar> (Resource.Id.seek_bar);

        shuffle_button = FindViewById<ImageButton> (Resource.Id.shuffle_button);
        repeat_mode_button = FindViewById<ImageButton> (Resource.Id.loop_button);

        track_name_text = FindViewById<TextView> (Resource.Id.track_name_text);
        artist_name_text = FindViewById<TextView> (Resource.Id.artist_name_text);

        track_name_songinfo_text = FindViewById<TextView> (Resource.Id.track_name_songinfo_text);
        artist_name_songinfo_text = FindViewById<TextView> (Resource.Id.artist_name_songinfo);
        album_name_songinfo_text = FindViewById<TextView> (Resource.Id.album_name_songinfo_text);

        toggle_artwork = FindViewById<AsyncImageView> (Resource.Id.toggle_artwork);

        // Tapping the source actions button raises ISourceView.ActionActivated.
        FindViewById<ImageButton> (Resource.Id.source_actions_click_target).Click += delegate {
            RaiseSourceViewActionActivated ();
        };

        // With no action bar, a long press on the header raises the same event instead. Setting
        // Handled consumes the long press.
        if (!SupportsActionBar) {
            header.LongClick += (object o, View.LongClickEventArgs args) => {
                RaiseSourceViewActionActivated ();
                args.Handled = true;
            };
        }


    // Set up seekbar and thumb.
        if (SelbevioPlayerFrontend.CanSeek) {
            seek_bar.SetOnSeekBarChangeListener (new SeekPositionChangeListener (this));

            Drawable thumb = Resources.GetDrawable (Resource.Drawable.seekbar_thumb);
            // Converts the thumb's pixel width to density-independent units by dividing by
            // dpi/160. For example, a 48 px thumb at 320 dpi gives 48 / 2 = 24, so ThumbOffset
            // becomes 12.
            int thumb_width = (int)System.Math.Round (thumb.IntrinsicWidth / ((double)Resources.DisplayMetrics.DensityDpi / 160));
            seek_bar.ThumbOffset = (thumb_width / 2);
        } else {
            // When seeking is unsupported, the thumb is removed, the bar is disabled and no change
            // listener is installed, so SeekStarted and SeekFinished are never raised.
            seek_bar.SetThumb (null);
            seek_bar.Enabled = false;
        }

        // Both time labels get the width of this placeholder as their minimum width, so the layout
        // does not shift as the digits change.
        string placeholder = "-0:00:00";
        float width = current_time_text.Paint.MeasureText (placeholder);
        current_time_text.SetMinWidth ((int)width);
        remaining_time_text.SetMinWidth ((int)width);

        HeaderView.SetTitle (Vernacular.Catalog.GetString ("Now Playing"));

        // These handlers are removed again in OnDestroy. Next and previous clicks reset the scroll
        // throttle so the list follows the track change at once.
        button_flipper.Click += OnButtonFlipperClicked;
        NextClicked += OnNextPreviousClicked;
        PreviousClicked += OnNextPreviousClicked;

        // The presenter is added after every widget and listener is bound, so any event or setter
        // it reaches through this view has its widgets.
        presenters.Add (new PlayerPresenter (this));
    }

    /// <summary>
    /// Frees the album art bitmap, removes the three handlers added in OnCreate and lets the
    /// adapter clean up before the base teardown.
    /// </summary>
    protected override void OnDestroy () {
        album_art.SetImageBitmap (null);

        button_flipper.Click -= OnButtonFlipperClicked;
        NextClicked -= OnNextPreviousClicked;
        PreviousClicked -= OnNextPreviousClicked;

        var adapter = list_view.Adapter as PlayerListAdapter;
        if (adapter != null) {
            adapter.OnDestroy ();
        }

        base.OnDestroy ();
    }

    /// <summary>
    /// Because the activity is SingleTop, a relaunch arrives here. The only effect is that later
    /// reads of Intent see the new one.
    /// </summary>
    protected override void OnNewIntent (Intent intent) {
        Intent = intent;
    }

    protected override void OnResume () {
        // Sets the header mode before the base resume logic runs.
        HeaderView.HeaderMode = HeaderViewMode.TitleText;
        base.OnResume ();
    }

    /// <summary>
    /// Back goes through Close, so leaving the screen uses the push-down exit animation.
    /// </summary>
    public override void OnBackPressed () {
        Close ();
    }

// ************************************************************************************************

    private void OnNextPreviousClicked (object sender, EventArgs e) {
        // Using MinValue makes the elapsed time far exceed the threshold, so the next
        // SetCurrentTrackIndex scrolls at once.
        is_list_view_scrolling = false;
        last_list_view_scroll_time = DateTime.MinValue;
    }

    /// <summary>
    /// Toggles both flippers between child 0 and child 1. Moving forward slides in from the right,
    /// moving back slides in from the left, and only the move to child 1 scrolls to the current
    /// track. The animations are set before DisplayedChild changes so the switch uses them.
    /// </summary>
    private void OnButtonFlipperClicked (object sender, EventArgs e) {
        int displayed_child, in_anim_id, out_anim_id;

        if (button_flipper.DisplayedChild == 0) {
            displayed_child = 1;
            in_anim_id = Resource.Animation.slide_in_right;
            out_anim_id = Resource.Animation.slide_out_left;
            ScrollToCurrentTrack ();
        } else {
            displayed_child = 0;
            in_anim_id = Resource.Animation.slide_in_left;
            out_anim_id = Resource.Animation.slide_out_right;
        }

        main_view_flipper.SetInAnimation (this, in_anim_id);
        button_flipper.SetInAnimation (this, in_anim_id);

        main_view_flipper.SetOutAnimation (this, out_anim_id);
        button_flipper.SetOutAnimation (this, out_anim_id);

        main_view_flipper.DisplayedChild = displayed_child;
        button_flipper.DisplayedChild = displayed_child;
    }

// ************************************************************************************************
// ISourceView implementation

    private event EventHandler source_action_activated;
    /// <summary>
    /// Explicit interface events are backed by private delegates so the class itself can raise
    /// them.
    /// </summary>
    event EventHandler ISourceView.ActionActivated {
        add {source_action_activated += value;}
        remove {source_action_activated -= value;}
    }

    private event EventHandler source_shuffle_activated;
    event EventHandler ISourceView.ShuffleActivated {
        add {source_shuffle_activated += value;}
        remove {source_shuffle_activated -= value;}
    }

    public void SetImageUri (Uri uri) {
        header.SetImageUri (uri);
    }

    public void SetText (string primary, string secondary, string tertiary) {
        header.SetText (primary, secondary, tertiary);
    }

    public void SetSource (Source source) {
        header.SetSource (source);
    }


    /// <summary>
    /// Copies the delegate to a local first, so a subscriber removed between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    private void RaiseSourceViewActionActivated () {
        var handler = source_action_activated;
        if (handler != null) {
            handler (this, EventArgs.Empty);
        }
    }

// ************************************************************************************************
// IListView

    public event Action<object, int, Track> ItemActivated;
    public event Action<object, int, Track> ItemActionActivated;
    public event ListLoadHandler LoadActivated;

    /// <summary>
    /// Always reports Loaded, and any value assigned is ignored.
    /// </summary>
    public ListViewState State {
        get { return ListViewState.Loaded; }
        set {}
    }

    /// <summary>
    /// Safe when the indicator is missing: the getter then reports false and the setter does
    /// nothing.
    /// </summary>
    public bool ShowScrollLoadingIndicator {
        get { return (loading_indicator != null && loading_indicator.Visibility == ViewStates.Visible); }
        set {
            if (loading_indicator == null) return;
            loading_indicator.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    /// <summary>
    /// The pull-to-refresh members of the interface are no-ops here.
    /// </summary>
    public bool ShowDragLoadingIndicator {
        get { return false; }
        set {}
    }

    public void SetEmptyText (string primary, string secondary) {}
    public void EnableDragRefresh () {}
    public void SetDragRefreshUpdateTime (DateTime dateTime) {}

// ************************************************************************************************
// IListModelView

    public event Action<object, ListModel<Track>> CollectionChanged;

    /// <summary>
    /// Reuses the current adapter, handing it the new list with the current SourceContextForTracks
    /// and display_artists. Only the first call creates one.
    /// </summary>
    public void SetList (ListModel<Track> list, Source headerSource = null) {
        var adapter = list_view.Adapter as PlayerListAdapter;
        if (adapter != null) {
            adapter.UpdateList (list, SourceContextForTracks, display_artists);
        } else {
            list_view.Adapter = CreateAdapter (list);
        }
    }

    /// <summary>
    /// With no adapter yet, the first range is shown through a new adapter, just as SetList would
    /// do.
    /// </summary>
    public void AddRangeToList (ListModel<Track> list) {
        var adapter = list_view.Adapter as PlayerListAdapter;
        if (adapter != null) {
            adapter.AddRangeToList (list);
        } else {
            list_view.Adapter = CreateAdapter (list);
        }
    }

    /// <summary>
    /// Hooks the three adapter events to forwarders that raise this view's events again.
    /// </summary>
    private PlayerListAdapter CreateAdapter (ListModel<Track> list) {
        var adapter = new PlayerListAdapter (this, list, SourceContextForTracks, display_artists);
        adapter.ItemActivated += adapter_ItemActivated;
        adapter.ItemActionActivated += adapter_ItemActionActivated;
        adapter.CollectionChanged += adapter_CollectionChanged;
        return adapter;
    }

    /// <summary>
    /// Raises the event again with this activity as sender, not the adapter.
    /// </summary>
    private void adapter_ItemActivated (object sender, int index, Track item) {
        var handler = ItemActivated;
        if (handler != null) {
            handler (this, index, item);
        }
    }

    private void adapter_ItemActionActivated (object sender, int index, Track item) {
        var handler = ItemActionActivated;
        if (handler != null) {
            handler (this, index, item);
        }
    }

    private void adapter_CollectionChanged (object sender, ListModel<Track> list) {
        var handler = CollectionChanged;
        if (handler != null) {
            handler (this, list);
        }
    }

// ************************************************************************************************
// AbsListView.IOnScrollListener

    public void OnScroll (AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) {}

    /// <summary>
    /// Idle records when scrolling stopped. Every other state, whether touch scroll or fling, marks
    /// the list as scrolling.
    /// </summary>
    public void OnScrollStateChanged (AbsListView view, ScrollState state) {
        if (state == ScrollState.Idle) {
            is_list_view_scrolling = false;
            last_list_view_scroll_time = DateTime.UtcNow;
        } else {
            is_list_view_scrolling = true;
        }
    }

    /// <summary>
    /// Acts only when the index is at or beyond the edge of the visible rows. With rows 10 to 20
    /// visible, index 10 or 25 scrolls and index 15 does not. Posting queues SetSelection behind
    /// pending UI work such as the flipper switch.
    /// </summary>
    private void ScrollToCurrentTrack () {
        if (current_track_index <= list_view.FirstVisiblePosition ||
            current_track_index >= list_view.LastVisiblePosition) {

            Action scroll_to_current_track = null;
            scroll_to_current_track = delegate {
                list_view.SetSelection (current_track_index);
            };
            list_view.Post (scroll_to_current_track);
        }
    }

// ************************************************************************************************
// Generic list view sources

    private bool display_artists;
    /// <summary>
    /// The flag only reaches adapters through the next SetList or a newly created adapter; rows
    /// already shown are left as they are.
    /// </summary>
    public void SetDisplayArtists (bool display_artists) {
        this.display_artists = display_artists;
    }

// ************************************************************************************************
// IPlayerView   

    public event EventHandler PlayPauseClicked {
        add {play_button.Click += value;}
        remove {play_button.Click -= value;}
    }

    /// <summary>
    /// These buttons are looked up on every add and remove, so subscribing before OnCreate sets the
    /// content view fails. Subscribers receive the button as sender.
    /// </summary>
    public event EventHandler NextClicked {
        add { FindViewById<ImageButton> (Resource.Id.next_button).Click += value; }
        remove { FindViewById<ImageButton> (Resource.Id.next_button).Click -= value; }
    }

    public event EventHandler PreviousClicked {
        add { FindViewById<ImageButton> (Resource.Id.previous_button).Click += value; }
        remove { FindViewById<ImageButton> (Resource.Id.previous_button).Click -= value; }
    }

    public event EventHandler CollapseClicked {
        add { FindViewById<ImageButton> (Resource.Id.toggle_view).Click += value; }
        remove { FindViewById<ImageButton> (Resource.Id.toggle_view).Click -= value; }
    }

    public event EventHandler ShuffleClicked {
        add { shuffle_button.Click += value; }
        remove { shuffle_button.Click -= value; }
    }

    public event EventHandler RepeatClicked {
        add {repeat_mode_button.Click += value;}
    	remove {repeat_mode_button.Click -= value;}
    }

    /// <summary>
    /// Raised by SeekPositionChangeListener with the chosen position in milliseconds.
    /// </summary>
    private event Action<int> seek_finished;
    public event Action<int> SeekFinished {
        add {seek_finished += value;}
        remove {seek_finished -= value;}
    }

    private event Action seek_started;
    public event Action SeekStarted {
        add {seek_started += value;}
        remove {seek_started -= value;}
    }

    /// <summary>
    /// Redraws all list rows so they reflect the new player state. This does nothing before the
    /// first list arrives.
    /// </summary>
    public void OnPlayerTrackChanged () {
        var adapter = list_view.Adapter as BaseAdapter;
        if (adapter != null) {
            adapter.NotifyDataSetChanged ();
        }
    }

    public void OnPlayerStatusChanged () {
        var adapter = list_view.Adapter as BaseAdapter;
        if (adapter != null) {
            adapter.NotifyDataSetChanged ();
        }
    }

    /// <summary>
    /// The bar is used on a 0 to 100 scale here and in OnStopTrackingTouch. For example, a progress
    /// of 0.254 sets it to 25.
    /// </summary>
    public void SetPosition (string elapsed, string remaining, double progress) {
        seek_bar.Progress = (int)System.Math.Round (progress * 100.0);
        current_time_text.Text = elapsed;
        remaining_time_text.Text = remaining;
    }

    /// <summary>
    /// Uses the same 0 to 100 scale as the main progress. OnProgressChanged uses it as the seek
    /// limit on some devices.
    /// </summary>
    public void SetDownloadProgress (int progress) {
        seek_bar.SecondaryProgress = progress;
    }

    /// <summary>
    /// True shows the play icon and false shows the pause icon.
    /// </summary>
    public void SetPlayPause (bool play) {
        Drawable play_icon = play
            ? Resources.GetDrawable (Resource.Drawable.ic_media_play)
            : Resources.GetDrawable (Resource.Drawable.ic_media_pause);

        play_button.SetImageDrawable (play_icon);
    }

    /// <summary>
    /// Updates both the compact label and the song-info label.
    /// </summary>
    public void SetTrackName (string track_name) {
        track_name_text.Text = track_name;
        track_name_songinfo_text.Text = track_name;
    }

    public void SetArtistName (string artist_name) {
        artist_name_text.Text = artist_name;
        artist_name_songinfo_text.Text = artist_name;
    }

    public void SetAlbumName (string album_name) {
        album_name_songinfo_text.Text = album_name;
    }

    public void SetFooterIconUri (Uri uri) {
        // Requests the footer artwork at 50 by 50.
        toggle_artwork.LoadUriFromImageStore (uri, 50, 50);
    }

    /// <summary>
    /// Requests a square image as wide as the display in pixels.
    /// </summary>
    public void SetLargeIconUri (Uri uri) {
        DisplayMetrics metrics = new DisplayMetrics ();
        WindowManager.DefaultDisplay.GetMetrics (metrics);

        album_art.LoadUriFromImageStore (uri, metrics.WidthPixels, metrics.WidthPixels);
    }

    public void SetShuffleState (bool is_shuffle) {
        int id = is_shuffle ? Resource.Drawable.ic_shuffle_on_light : Resource.Drawable.ic_shuffle_off_light;
        shuffle_button.SetImageDrawable (Resources.GetDrawable (id));
    }

    /// <summary>
    /// Any mode other than Track or Queue shows the "off" icon.
    /// </summary>
    public void SetRepeatModeState (RepeatMode repeatMode) {
        int id = Resource.Drawable.ic_repeat_off_light;
        if (repeatMode == RepeatMode.Track)
        {
            id = Resource.Drawable.ic_repeat_track_light;
        }
        else if (repeatMode == RepeatMode.Queue)
        {
            id = Resource.Drawable.ic_repeat_all_light;
        }
        repeat_mode_button.SetImageDrawable (Resources.GetDrawable (id));
    }

    private int current_track_index;
    /// <summary>
    /// The index is always stored, but the list scrolls only when the user is not scrolling and has
    /// been idle at least five seconds. For example, a track change 3 s after a scroll stops moves
    /// nothing, while one at 6 s scrolls.
    /// </summary>
    public void SetCurrentTrackIndex (int index) {
        current_track_index = index;
        if (!is_list_view_scrolling &&
            DateTime.UtcNow - last_list_view_scroll_time >= scrolled_within_threshold) {

            ScrollToCurrentTrack ();
        }
    }

    /// <summary>
    /// Keeps the activity reference so it can raise the activity's private seek events.
    /// </summary>
    private class SeekPositionChangeListener : Java.Lang.Object, SeekBar.IOnSeekBarChangeListener {
        private PlayerActivity activity;

        public SeekPositionChangeListener (PlayerActivity activity) {
            this.activity = activity;
        }

        /// <summary>
        /// Programmatic updates such as those from SetPosition are ignored. If the device flag is
        /// set and the user drags past the buffered mark, for example to 70 with the buffer at 40,
        /// the bar snaps back to 40. That assignment re-enters this method with fromUser false.
        /// </summary>
        public void OnProgressChanged (SeekBar seekBar, int progress, bool fromUser) {
            if (!fromUser) {
                return;
            }

            if (DeviceHelper.DeviceCannotSeekPastBuffer && progress > seekBar.SecondaryProgress) {
                Hyena.Log.Warning (TAG, "Device cannot seek past buffer, clamping seek position to buffer position");
                seekBar.Progress = seekBar.SecondaryProgress;
            }
        }

        public void OnStartTrackingTouch (SeekBar seekBar) {
            var handler = activity.seek_started;
            if (handler != null) {
                handler ();
            }
        }

        /// <summary>
        /// Turns the 0 to 100 progress into milliseconds of the current duration, truncated. For
        /// example, progress 25 of a 200,000 ms track gives 50,000. Nothing is computed without a
        /// subscriber.
        /// </summary>
        public void OnStopTrackingTouch (SeekBar seekBar) {
            var handler = activity.seek_finished;
            if (handler != null) {
                int position = (int) (SelbevioPlayerFrontend.Duration.TotalMilliseconds * (seekBar.Progress / 100.0));
                handler (position);
            }
        }
    }

    /// <summary>
    /// Finishes with no enter animation and push_down_out as the exit animation.
    /// </summary>
    public void Close () {
        Finish ();
        OverridePendingTransition (0, Resource.Animation.push_down_out);
    }

    /// <summary>
    /// Gone removes the header from the layout entirely instead of leaving blank space.
    /// </summary>
    public void SetShowHeader (bool show) {
        header.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
    }
}

}
