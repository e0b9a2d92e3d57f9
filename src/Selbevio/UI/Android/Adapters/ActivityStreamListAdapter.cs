/*
 * Turns a list of activity-stream updates into list rows, choosing a row view class per update
 * type. Updates are copied from an UpdateSet at construction or by SetUpdateSet, or appended by
 * AddRangeToUpdateSet, and each change notifies the list. GetUpdateViewType maps an update type to
 * a row category, GetViewType maps the category to a view class, and GetView reuses a recycled row
 * only when its class matches exactly. A new row is created by reflection with a layout chosen
 * from its class. PopulateView then writes the owner, a relative time, a localized sentence and
 * the content specific to that view class.
 */
using System;
using System.Collections.Generic;
using VC = Vernacular;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Selbevio.Authentication;
using Selbevio.Data;
using Selbevio.Data.Images;
using Selbevio.Data.Models;
using Selbevio.Data.Updates;
using Selbevio.Localization;
using Selbevio.Net;

namespace Selbevio.UI.Android.Adapters
{
  public class ActivityStreamListAdapter : BaseListAdapter<Update, UpdateItemViewBase>
  {
    #region UpdateViewTypes enum
    /// <summary>
    /// The numeric values are returned by GetItemViewType and must fall within 0..ViewTypeCount-1.
    /// Six members give a count of 6 and values 0 to 5.
    /// </summary>
    private enum UpdateViewTypes
    {
      None = 0,
      AddToCollection,
      AddToPlaylist,
      ReviewedItem,
      FollowedUser,
      UserJoined
    }
    #endregion UpdateViewTypes enum

    /// <summary>
    /// The adapter's own copy, so later changes to the UpdateSet's collection are not seen.
    /// </summary>
    private List<Update> updates;

    public event EventHandler SourcesBeganScrolling;
    public event EventHandler SourcesEndedScrolling;

    public ActivityStreamListAdapter(Context context, UpdateSet updateSet) : base(context)
    {
      // updateSet.Updates must not be null here, because the List constructor throws on null.
      // AddRangeToUpdateSet, by contrast, skips a null collection.
      updates = new List<Update>(updateSet.Updates);
    }

    public void SetUpdateSet(UpdateSet updateSet)
    {
      updates = new List<Update>(updateSet.Updates);
      this.NotifyDataSetChanged();
    }

    public void AddRangeToUpdateSet(UpdateSet updateSet)
    {
      // A null collection is skipped with no notification. Appending keeps existing positions: 20
      // rows plus 10 new ones fill positions 20 to 29.
      if(updateSet.Updates != null)
      {
        updates.AddRange(updateSet.Updates);
        this.NotifyDataSetChanged();
      }
    }

    public override int Count
    {
      get { return updates == null ? 0 : updates.Count; }
    }
    
    public override Update this[int position]
    {
      // Positions at or past Count give null instead of throwing. With 5 updates, this[5] is null.
      get { return position < Count ? updates[position] : null; }
    }

    /// <summary>
    /// Returning false makes the list ask IsEnabled for each row, and that accepts every position.
    /// </summary>
    public override bool AreAllItemsEnabled()
    {
      return false;
    }

    public override bool IsEnabled(int position)
    {
      return true;
    }
    
    public override int ViewTypeCount
    {
      // One view type per enum member, so adding a member raises the count.
      get { return Enum.GetValues(typeof(UpdateViewTypes)).Length; }
    }
    
    public override int GetItemViewType(int position)
    {
      // Reads the list directly, so unlike the indexer an out-of-range position throws. A null
      // update maps to None.
      Update update = this.updates[position];
      UpdateViewTypes view_type = update == null ? UpdateViewTypes.None : GetUpdateViewType(update.Type);
      return (int) view_type;
    }
    
    public override View GetView(int position, View convertedView, ViewGroup parent)
    {
      var view_type   = GetViewType((UpdateViewTypes) GetItemViewType(position));
      var update      = updates[position];
      var update_view = convertedView as UpdateItemViewBase;
      // Rows are reused only on an exact class match. A recycled review row serves another review,
      // but a follow update gets a new FollowedUserUpdateItemView. ClearUpdate removes the
      // previous row's content before the row is filled again.
      if (update_view == null || update_view.GetType() != view_type)
      {
        update_view = CreateView(view_type);
      }
      else
      {
        update_view.ClearUpdate();
      }

      PopulateView(update, update_view);
      return update_view;
    }

    protected override UpdateItemViewBase CreateView(View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
    {
      return null;
    }

    /// <summary>
    /// Each case sets at most one sentence. UserFollowed also sets people, so its sentence is built
    /// by the follower view. Adding to another user's playlist uses append_format and other_user.
    /// Types without a case, such as SharedSongsFromService, get no sentence but still show the
    /// owner and time.
    /// </summary>
    protected override void PopulateView(Update model, UpdateItemViewBase view)
    {
      User[] people        = null;
      User other_user      = null;
      string append_string = null;
      string append_format = null;

      switch( model.Type )
      {
      case UpdateType.ReviewedAlbum:
        append_string 		= VC.Catalog.GetString("{0} reviewed an album.", "{0} is the name of a user");
        break;
      case UpdateType.ReviewedArtist:
        append_string 		= VC.Catalog.GetString("{0} reviewed an artist.", "{0} is the name of a user");
        break;
      case UpdateType.ReviewedPlaylist:
        append_string 		= VC.Catalog.GetString("{0} reviewed a playlist.", "{0} is the name of a user");
        break;
      case UpdateType.ReviewedTrack:
        append_string 		= VC.Catalog.GetString("{0} reviewed a song.", "{0} is the name of a user");
        break;
      case UpdateType.AddTrackToCollection:
        append_string 		= VC.Catalog.GetGenderString(model.Owner, "{0} added some music to his collection.", "{0} added some music to her collection.", "{0} is the name of a user");
        break;
      case UpdateType.UserFollowed:
        people              = (model as UserFollowedUpdate).People;
        append_string       = VC.Catalog.GetString("{0} started following {1}.", "{0} and {1} are the names of users");
        break;
      case UpdateType.UserJoined:
        append_string       = VC.Catalog.GetString("{0} joined [product_name].", "{0} is the name of a user");
        break;
      case UpdateType.ActivatedMobileAccess:
        append_string       = VC.Catalog.GetString("{0} subscribed to [product_name].", "{0} is the name of a user");
        break;
      case UpdateType.AddTrackToPlaylist:
        AddTrackToPlaylistUpdate add_update = model as AddTrackToPlaylistUpdate;
        // Matching owner and playlist-owner keys mean the user updated their own playlist.
        // Otherwise the playlist owner is looked up by key and named in a possessive sentence.
        if (add_update.Owner.ObjectKey == add_update.Playlist.OwnerKey)
        {
          append_string = VC.Catalog.GetGenderString(model.Owner, "{0} updated his playlist.", "{0} updated her playlist.", "{0} is the name of a user");
        }
        else
        {
          // Both variants are the same text, because the sentence is about the other user's
          // playlist.
          append_format = VC.Catalog.GetGenderString(model.Owner, "updated {0}'s playlist.", "updated {0}'s playlist.", "{0} is the name of a user");
          other_user    = ModelFactory.GetInstance<User>(add_update.Playlist.OwnerKey);
        }
        break;
      case UpdateType.SyncedToMobile:
        append_string = VC.Catalog.GetGenderString(model.Owner, "{0} synced some music to his [product_name] mobile app.", "{0} synced some music to her [product_name] mobile app.", "{0} is the name of a user");
        break;
      }

      view.SetUser(model.Owner);
      // The age is UtcNow minus the update's Date, so Date is treated as UTC.
      view.SetWhen(SelbevioCatalog.GetWhenString(DateTime.UtcNow - model.Date));
      // The follow sentence is skipped here because FollowedUserUpdateItemView builds it itself
      // from append_string and people.
      if (append_string != null && people == null)
      {
        string str = VC.Catalog.Format(append_string, model.Owner.Name);
        view.AppendStringToUpdateAndLinkifyUser(str, model.Owner);
      }
      if (other_user != null)
      {
        view.AppendPossessiveUserToUpdate(other_user, append_format);
      }

      // The view class comes from model.Type through the two mappings, so each branch casts the
      // model to the update class that matches that view.
      if (view is ReviewUpdateItemView)
      {
        ReviewedItemUpdate review_update = model as ReviewedItemUpdate;
        var review_view = view as ReviewUpdateItemView;
        review_view.SetReview(review_update.Comment);
        review_view.AddSource(review_update.Item);
      }
      else if (view is AddToCollectionUpdateItemView)
      {
        Selbevio.Data.Updates.AddTrackToCollectionUpdate collection_update = model as AddTrackToCollectionUpdate;
        var collection_view = view as AddToCollectionUpdateItemView;

        foreach (Source album_source in collection_update.Albums)
        {
          collection_view.AddSource(album_source);
        }

        // The adapter's current handlers are copied onto the row's events, so scrolling inside the
        // row reaches them. Handlers added to the adapter later don't reach rows already filled.
        if (this.SourcesBeganScrolling != null)
        {
          collection_view.SourcesBeganScrolling += this.SourcesBeganScrolling;
        }
        if (this.SourcesEndedScrolling != null)
        {
          collection_view.SourcesEndedScrolling += this.SourcesEndedScrolling;
        }
      }
      else if (view is AddToPlaylistUpdateItemView)
      {
        var playlist_view = view as AddToPlaylistUpdateItemView;
        playlist_view.AddSource((model as AddTrackToPlaylistUpdate).Playlist);
      }
      else if (view is FollowedUserUpdateItemView)
      {
        var follower_view = view as FollowedUserUpdateItemView;
        follower_view.BuildUpdateText(append_string, model.Owner, people);
      }
    }

    private UpdateItemViewBase CreateView(Type view_type)
    {
      // Text layout by default, the review layout for review rows, and the shared track layout for
      // collection and playlist rows.
      int layout_id = Resource.Layout.activitystream_update_text;
      if (view_type == typeof(ReviewUpdateItemView))
      {
        layout_id = Resource.Layout.activitystream_update_review;
      }

      if (view_type == typeof(AddToCollectionUpdateItemView) || view_type == typeof(AddToPlaylistUpdateItemView))
      {
        layout_id = Resource.Layout.activitystream_update_trackpals;
      }

      // Every row class needs a public constructor taking a Context and a layout id, or
      // CreateInstance throws.
      return (UpdateItemViewBase) Activator.CreateInstance(view_type, new object[] { context, layout_id });
    }

    private Type GetViewType(UpdateViewTypes update_view_type)
    {
      switch (update_view_type)
      {
      case UpdateViewTypes.AddToCollection:
        return typeof(AddToCollectionUpdateItemView);
      case UpdateViewTypes.AddToPlaylist:
        return typeof(AddToPlaylistUpdateItemView);
      case UpdateViewTypes.ReviewedItem:
        return typeof(ReviewUpdateItemView);
      case UpdateViewTypes.FollowedUser:
        return typeof(FollowedUserUpdateItemView);

      // UserJoined and unmapped updates share the plain base row, which shows only the owner, time
      // and sentence.
      case UpdateViewTypes.UserJoined:
      case UpdateViewTypes.None:
      default:
        return typeof(UpdateItemViewBase);
      }
    }

    private UpdateViewTypes GetUpdateViewType(Selbevio.Data.Updates.UpdateType update_type)
    {
      // Several update types share one row: SyncedToMobile and SharedSongsFromService use the
      // collection row, and ActivatedMobileAccess uses the UserJoined category.
      switch (update_type)
      {
      case UpdateType.AddTrackToCollection:
      case UpdateType.SyncedToMobile:
      case UpdateType.SharedSongsFromService:
        return UpdateViewTypes.AddToCollection;

      case UpdateType.AddTrackToPlaylist:
        return UpdateViewTypes.AddToPlaylist;

      case UpdateType.ReviewedTrack:
      case UpdateType.ReviewedAlbum:
      case UpdateType.ReviewedArtist:
      case UpdateType.ReviewedPlaylist:
        return UpdateViewTypes.ReviewedItem;

      case UpdateType.UserFollowed:
        return UpdateViewTypes.FollowedUser;

      case UpdateType.UserJoined:
      case UpdateType.ActivatedMobileAccess:
        return UpdateViewTypes.UserJoined;

      default:
        return UpdateViewTypes.None;
      }
    }
  }
}
