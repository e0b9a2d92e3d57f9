/*
 * Shows an artist's details as a list of albums and tracks, driven by an ArtistPresenter built
 * from the "key" intent extra. The presenter supplies results through SetResults, which installs
 * an ArtistAdapter, and it can enable the artist-radio header button. Presses on that button reach
 * subscribers of ArtistRadioActivated through the header view.
 */
using System;

using Android.App;
using Android.Content.PM;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Android;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
  [Activity (Label = "@string/artist_details",
    ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize,
    WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
  public class ArtistActivity : BaseListActivity<ObjectModel, ListItemView>, IArtistView
  {
    protected override void OnCreate (Android.OS.Bundle savedInstanceState)
    {
      base.OnCreate (savedInstanceState);

      presenters.Add (new ArtistPresenter (Intent.GetStringExtra ("key"), this));
    }

    public void SetResults (ListModel<Album> albums, ListModel<Track> tracks)
    {
      var adapter = new ArtistAdapter (this, albums, tracks);
      adapter.ItemActivated += adapter_ItemActivated;
      adapter.ItemActionActivated += adapter_ItemActionActivated;
      Adapter = adapter;
    }

    /// <summary>
    /// Explicit interface event that forwards subscriptions straight to the header view's button
    /// event, so this class keeps no handler list of its own and a removal must use the same
    /// delegate that was added.
    /// </summary>
    event EventHandler IArtistView.ArtistRadioActivated {
      add { HeaderView.HeaderButtonActivated += value; }
      remove { HeaderView.HeaderButtonActivated -= value; }
    }

    public void SetArtistRadioEnabled (bool enabled)
    {
      // Only true changes the header; false leaves whatever header button is already showing.
      if (enabled) {
        HeaderView.SetHeaderButton (HeaderButton.PlayArtistRadio);
      }
    }

    public void SetArtistRadioLoading (bool loading)
    {
    }
  }
}
