/*
 * Renders recommended albums as list rows with artwork, album name, artist and a reason line. The
 * reason names the artist the album is similar to when one is set, and otherwise gives a
 * popularity line. The album itself is passed as the row's source.
 */
using System;
using System.Text;

using Android.Content;
using Android.Views;
using Android.Widget;

using Vernacular;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;
using Selbevio.UI;

namespace Selbevio.UI.Android.Adapters
{
  public class RecommendationsListAdapter : BaseListModelAdapter<RecommendedAlbum, ListItemView>
  {
    public RecommendationsListAdapter (Context context, ListModel<RecommendedAlbum> list) : base(context, list)
    {
    }

    protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
    {
      return new ListItemView(context, activated_listener, action_activated_listener);
    }

    protected override void PopulateView (RecommendedAlbum recommended_album, ListItemView view)
    {
      var album = recommended_album.Album;

      String reason;
      // For example, a SimilarToArtist whose ArtistName is "X" gives the reason "Similar to X".
      if (recommended_album.SimilarToArtist != null) {
        reason = Catalog.Format (
          Catalog.GetString ("Similar to {0}", "{0} is an artist name"),
          recommended_album.SimilarToArtist.ArtistName);
      } else {
        reason = Catalog.GetString ("Popular on [product_name]");
      }

      view.SetImageUri (album.IconUri);
      view.SetText (album.Name, album.ArtistName, reason);
      view.SetSource (album);
    }
  }
}
