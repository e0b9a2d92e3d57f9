/*
 * Extends the playlists list with two fixed rows placed before the real playlists. Position 0 is a
 * blank new_playlist_item text view and position 1 is a "New Playlist..." row. Every other
 * position maps to the base position minus 2 for item type, playlist and involvement. For example,
 * position 5 shows base playlist 3, and an empty base list still has a Count of 2.
 */
using System.Collections.Generic;
using System.Text;

using Android.Content;
using Android.Views;
using Android.Widget;

using Vernacular;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;

namespace Selbevio
{
  public class AddToPlaylistAdapter : PlaylistsListAdapter
  {
    public AddToPlaylistAdapter (Context context, IList<PlaylistGroup> groups) : base (context, groups)
    {

    }

    public override int GetItemViewType (int position)
    {
      if (position == 0) {
        return 0;
      } else if (position == 1) {
        return 1;
      }

      return base.GetItemViewType (position - 2);
    }

    public override Playlist this [int position] {
      get {
        // Neither fixed row has a playlist, so the indexer returns null for positions 0 and 1.
        if (position < 2) {
          return null;
        }

        return base [position - 2];
      }
    }

    public override int Count {
      get {
        return base.Count + 2;
      }
    }

    protected override void PopulateView (Playlist model, ListItemView view)
    {
      // The null that the indexer returns for the fixed rows is shown as the New Playlist label.
      if (model == null) {
        view.SetText (Catalog.GetString ("New Playlist..."));
      } else {
        base.PopulateView (model, view);
      }
    }

    public override View GetView (int position, View convertView, ViewGroup parent)
    {
      // The first row bypasses base rendering. It reuses convertView only when that is already a
      // TextView, and it clears the text.
      if (position == 0) {
        TextView view = convertView as TextView ?? inflater.Inflate (Resource.Layout.new_playlist_item, null) as TextView;
        view.Text = string.Empty;
        return view;
      }

      return base.GetView (position, convertView, parent);
    }

    protected override PlaylistInvolvement GetInvolvement (int position)
    {
      return base.GetInvolvement (position - 2);
    }
  }
}
