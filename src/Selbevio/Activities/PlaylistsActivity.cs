/*
 * Shows the playlists for the source named by the "key" intent extra. OnCreate registers a
 * PlaylistsPresenter built from that key and this view. SetPlaylists, the IPlaylistsView entry
 * point, builds a grouped adapter and routes its item events to handlers inherited from the base
 * list activity.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Hyena;

using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;
using Selbevio.Util;

namespace Selbevio.Activities {
[Activity (
    ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize,
    Label = "@string/playlists",
    WindowSoftInputMode = SoftInput.AdjustPan
)]
public class PlaylistsActivity : BaseListActivity<Playlist, ListItemView>, IPlaylistsView {

    protected override bool InternetRequired {
        get { return false; }
    }

    protected override void OnCreate (Bundle bundle) {
        base.OnCreate (bundle);

        // GetStringExtra yields null when the extra is absent, and that null goes to the presenter
        // unchanged.
        var source_key = Intent.GetStringExtra ("key");
        presenters.Add (new PlaylistsPresenter (source_key, this));
    }

    /// <summary>
    /// Each call builds a fresh adapter from the groups and owned title and swaps it in whole,
    /// rather than updating the current one.
    /// </summary>
    public void SetPlaylists (IList<PlaylistGroup> groups, string owned_title) {
        var adapter = new PlaylistsListAdapter (this, groups, owned_title);
        adapter.ItemActivated += adapter_ItemActivated;
        adapter.ItemActionActivated += adapter_ItemActionActivated;
        this.Adapter = adapter;
    }
}

}
