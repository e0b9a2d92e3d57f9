/*
 * Turns one JSON entry of a user's activity stream into an Update: FromJson reads the type name,
 * picks the subclass that holds that type's extra data, builds its linked models through
 * ModelFactory, and then fills the fields every entry has. A type it doesn't know, or one with no
 * extra data, becomes a plain Update. UpdateSet only holds a list of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data.Models;

namespace Selbevio.Data.Updates
{
    public enum UpdateType
    {
        Unknown,
        AddTrackToCollection,
        SyncedToMobile,
        SharedSongsFromService,
        AddTrackToPlaylist,
        ReviewedTrack,
        ReviewedAlbum,
        ReviewedArtist,
        ReviewedPlaylist,
        UserFollowed,
        UserJoined,
        ActivatedMobileAccess
    }

    // One entry of a user's activity stream.
    public class Update
    {
        public UpdateType Type { get; private set; }
        public User Owner { get; private set; }
        public DateTime Date { get; private set; }

        public static Update FromJson (JsonObject json)
        {
            Update update;
            UpdateType type;
            // A missing "type" reads as "Unknown"; a name TryParse can't match leaves type at
            // default (UpdateType), which is Unknown.
            Enum.TryParse (json.Get ("type", "Unknown"), out type);
            switch (type) {
            // These three types share one shape, a list of album models taken from "albums".
            case UpdateType.AddTrackToCollection:
            case UpdateType.SyncedToMobile:
            case UpdateType.SharedSongsFromService:
                update = new AddTrackToCollectionUpdate {
                    Albums = Sources (json, "albums").ToList ()
                };
                break;
            case UpdateType.AddTrackToPlaylist:
                update = new AddTrackToPlaylistUpdate { Playlist = ModelFactory.FromJson<Playlist> (json.Get<JsonObject> ("playlist")) };
                break;
            case UpdateType.ReviewedTrack:
            case UpdateType.ReviewedAlbum:
            case UpdateType.ReviewedArtist:
            case UpdateType.ReviewedPlaylist:
                update = new ReviewedItemUpdate {
                    Comment = json.Get<string> ("comment"),
                    Item = ModelFactory.FromJson<Source> (json.Get<JsonObject> ("item"))
                };
                break;
            case UpdateType.UserFollowed:
                // Cast<User> throws InvalidCastException as soon as ToArray meets an element of
                // "people" that ModelFactory built as something other than a User.
                update = new UserFollowedUpdate { People = Sources (json, "people").Cast<User> ().ToArray () };
                break;
            default:
                update = new Update ();
                break;
            }
            // The common fields are set after the switch, so every subclass gets them.
            update.Type = type;
            update.Owner = ModelFactory.FromJson<User> (json.Get<JsonObject> ("owner"));
            // A missing "date" makes DateTime.Parse throw. AssumeUniversal with AdjustToUniversal
            // gives a UTC value, reading a time with no zone as UTC.
            update.Date = DateTime.Parse (json.Get<string> ("date"), System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
            return update;
        }

        static IEnumerable<ObjectModel> Sources (JsonObject json, string name)
        {
            // Lazy: the models are built only when the caller enumerates, which FromJson does at
            // once with ToList or ToArray. A missing array yields no models.
            return (json.Get<JsonArray> (name) ?? new JsonArray ()).Select (o => ModelFactory.FromJson ((JsonObject) o));
        }
    }

    public class AddTrackToCollectionUpdate : Update
    {
        public IList<ObjectModel> Albums { get; internal set; }
    }

    public class AddTrackToPlaylistUpdate : Update
    {
        public Playlist Playlist { get; internal set; }
    }

    public class ReviewedItemUpdate : Update
    {
        public string Comment { get; internal set; }
        public Source Item { get; internal set; }
    }

    public class UserFollowedUpdate : Update
    {
        public User [] People { get; internal set; }
    }

    public class UpdateSet
    {
        public UpdateSet (IList<Update> updates)
        {
            Updates = updates;
        }

        public IList<Update> Updates { get; private set; }
    }
}
