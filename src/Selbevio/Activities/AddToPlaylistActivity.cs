/*
 * Lets the user pick a playlist for an item whose key arrives in the "key" intent extra. OnCreate
 * hands that key and this activity, as its view, to an AddToPlaylistPresenter. The presenter side
 * then calls SetPlaylists to fill the list and Close to end the screen.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
  [Activity (Label = "@string/add_to_playlist",
    ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize,
    WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
  public class AddToPlaylistActivity : BaseListActivity<Playlist, ListItemView>, IAddToPlaylistView
  {
    protected override void OnCreate (Android.OS.Bundle bundle)
    {
      base.OnCreate (bundle);

      var key = Intent.GetStringExtra ("key");
      // If the extra is missing, GetStringExtra returns null and that null is passed to the
      // presenter unchanged.
      presenters.Add (new AddToPlaylistPresenter (key, this));
    }

    #region IAddToPlaylistView implementation

    public void SetPlaylists (IList<PlaylistGroup> groups)
    {
      var adapter = new AddToPlaylistAdapter (this, groups);
      // Each call builds a fresh adapter and wires its activation events to the base class
      // handlers before it becomes the list adapter.
      adapter.ItemActivated += adapter_ItemActivated;
      adapter.ItemActionActivated += adapter_ItemActionActivated;
      Adapter = adapter;
    }

    public void Close ()
    {
      Finish ();
    }

    #endregion
  }
}
