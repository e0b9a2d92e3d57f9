// Part of the Selbevio web service stand-in: its data (read from data/catalog.json, or the copy it
// saved) and what it computes from it, as JSON the app's client reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace SelbevioServer
{
    public class Item
    {
        public string Key, Name;
        public JsonObject Data;
        public List<string> Tracks = new List<string> ();

        public string Get (string name) { return (string) Data [name]; }
    }

    public class User : Item
    {
        public string Email, Password;
        public bool Paid, PlayingElsewhere;
        public HashSet<string> Following = new HashSet<string> (), Collection = new HashSet<string> (), Subscribed = new HashSet<string> ();
        public List<Tuple<string, DateTime>> Plays = new List<Tuple<string, DateTime>> ();

        // Whether this is the account's email, in any letter case.
        public bool HasEmail (string email)
        {
            return String.Equals (Email, email, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class Catalog
    {
        public readonly Dictionary<string, Item> Items = new Dictionary<string, Item> ();
        public readonly List<JsonObject> Updates = new List<JsonObject> ();
        public readonly List<JsonObject> Apps = new List<JsonObject> ();
        public JsonObject App;
        int next_key = 100;

        // Each kind of item in the file, and its keys' first letter.
        static readonly string [] Kinds = { "artists", "albums", "tracks", "playlists", "users" };
        const string TYPES = "ratps";

        public Catalog (string path)
        {
            var data = JsonNode.Parse (File.ReadAllText (path)).AsObject ();
            foreach (var kind in Kinds)
                foreach (JsonObject json in data [kind].AsArray ()) {
                    var item = kind == "users" ? new User () : new Item ();
                    item.Key = (string) json ["key"];
                    item.Data = json;
                    item.Name = kind == "users" ? json ["firstName"] + " " + json ["lastName"] : (string) json ["name"];
                    if (json ["tracks"] != null)
                        item.Tracks = json ["tracks"].AsArray ().Select (t => (string) t).ToList ();
                    var user = item as User;
                    if (user != null) {
                        user.Email = (string) json ["email"];
                        user.Password = (string) json ["password"];
                        user.Following = Strings (json ["following"]);
                        user.Collection = Strings (json ["collection"]);
                        user.Subscribed = Strings (json ["subscribed"]);
                        foreach (var play in (json ["plays"] ?? new JsonArray ()).AsArray ())
                            user.Plays.Add (Tuple.Create ((string) play [0], DateTime.Parse ((string) play [1]).ToUniversalTime ()));
                    }
                    Items [item.Key] = item;
                }
            Updates.AddRange (data ["updates"].AsArray ().Select (u => u.AsObject ()));
            Apps.AddRange (data ["apps"].AsArray ().Select (a => a.AsObject ()));
            App = data ["app"].AsObject ();
            next_key = Math.Max (next_key, Items.Keys.Max (k => Int32.Parse (k.Substring (1))) + 1);
        }

        // Writes the catalog as it is now, in the form it is read.
        public void Save (string path)
        {
            var data = new JsonObject ();
            for (int i = 0; i < Kinds.Length; i++)
                data [Kinds [i]] = new JsonArray (OfType (TYPES [i]).Select (item => {
                    var json = item.Data.DeepClone ().AsObject ();
                    json ["key"] = item.Key;
                    if (!(item is User))
                        json ["name"] = item.Name;
                    if (item.Tracks.Count > 0 || json ["tracks"] != null)
                        json ["tracks"] = Array (item.Tracks);
                    var user = item as User;
                    if (user != null) {
                        json ["email"] = user.Email;
                        json ["password"] = user.Password;
                        json ["following"] = Array (user.Following);
                        json ["collection"] = Array (user.Collection);
                        json ["subscribed"] = Array (user.Subscribed);
                        json ["plays"] = new JsonArray (user.Plays.Select (p => (JsonNode) Array (new [] { p.Item1, p.Item2.ToString ("o") })).ToArray ());
                    }
                    return (JsonNode) json;
                }).ToArray ());
            data ["updates"] = new JsonArray (Updates.Select (u => u.DeepClone ()).ToArray ());
            data ["apps"] = new JsonArray (Apps.Select (a => a.DeepClone ()).ToArray ());
            data ["app"] = App.DeepClone ();
            File.WriteAllText (path + ".new", data.ToJsonString ());
            File.Move (path + ".new", path, true);
        }

        static HashSet<string> Strings (JsonNode array)
        {
            return new HashSet<string> ((array ?? new JsonArray ()).AsArray ().Select (s => (string) s));
        }

        public string NewKey (char type)
        {
            return type + (next_key++).ToString ();
        }

        public IEnumerable<Item> OfType (char type)
        {
            return Items.Values.Where (i => i.Key [0] == type);
        }

        public Item Find (string key)
        {
            Item item;
            return key != null && Items.TryGetValue (key, out item) ? item : null;
        }

        public IEnumerable<User> Users { get { return OfType ('s').Cast<User> (); } }

        // The tracks a source plays: an album's or playlist's, an artist's albums', a track itself.
        public List<string> TracksOf (Item item)
        {
            switch (item.Key [0]) {
            case 'r': return OfType ('a').Where (a => a.Get ("artistKey") == item.Key).SelectMany (a => a.Tracks).ToList ();
            case 't': return new List<string> { item.Key };
            default: return item.Tracks;
            }
        }

        public bool CanStream (string track)
        {
            return (bool?) Items [track].Data ["canStream"] ?? true;
        }

        // An object as the app's client reads it.
        public JsonObject Json (Item item, User viewer, string baseUrl)
        {
            var json = new JsonObject { ["key"] = item.Key, ["name"] = item.Name };
            switch (item.Key [0]) {
            case 'r':
                json ["albumCount"] = OfType ('a').Count (a => a.Get ("artistKey") == item.Key);
                json ["trackKeys"] = Array (TracksOf (item));
                break;
            case 'a': {
                var artist = Items [item.Get ("artistKey")];
                json ["icon"] = baseUrl + "image/" + item.Key;
                json ["artist"] = artist.Name;
                json ["artistKey"] = artist.Key;
                json ["releaseDate"] = item.Get ("releaseDate");
                json ["trackKeys"] = Array (item.Tracks);
                json ["isExplicit"] = (bool?) item.Data ["explicit"] ?? false;
                json ["canStream"] = item.Tracks.Any (CanStream);
                break;
            }
            case 't': {
                var album = Items [item.Get ("albumKey")];
                var artist = Items [album.Get ("artistKey")];
                json ["icon"] = baseUrl + "image/" + album.Key;
                json ["artist"] = artist.Name;
                json ["albumArtist"] = artist.Name;
                json ["artistKey"] = artist.Key;
                json ["album"] = album.Name;
                json ["albumKey"] = album.Key;
                json ["duration"] = (int) item.Data ["duration"];
                json ["canStream"] = CanStream (item.Key);
                break;
            }
            case 'p': {
                var owner = Items [item.Get ("ownerKey")];
                json ["icon"] = baseUrl + "image/" + item.Key;
                json ["owner"] = owner.Name;
                json ["ownerKey"] = owner.Key;
                json ["trackKeys"] = Array (item.Tracks);
                json ["collaborative"] = item.Data ["collaborators"] != null;
                break;
            }
            case 's': {
                var user = (User) item;
                json ["firstName"] = user.Get ("firstName");
                json ["username"] = user.Get ("username");
                json ["location"] = user.Get ("location");
                json ["gender"] = user.Get ("gender");
                json ["subscription"] = user.Paid ? "Unlimited" : "Free";
                json ["canGetMobileTrial"] = (bool?) user.Data ["canGetMobileTrial"] ?? false;
                json ["isFollowed"] = viewer != null && viewer.Following.Contains (user.Key);
                json ["followsYou"] = viewer != null && user.Following.Contains (viewer.Key);
                json ["followerCount"] = Users.Count (u => u.Following.Contains (user.Key));
                json ["followingCount"] = user.Following.Count;
                json ["trackCount"] = user.Collection.Count;
                json ["playlistCount"] = OfType ('p').Count (p => p.Get ("ownerKey") == user.Key);
                break;
            }
            }
            return json;
        }

        public static JsonArray Array (IEnumerable<string> values)
        {
            return new JsonArray (values.Select (v => (JsonNode) v).ToArray ());
        }

        // A user's collection, as keys: its tracks, their albums and artists, and followed playlists.
        public JsonObject CollectionKeys (User user)
        {
            var tracks = user.Collection.Where (Items.ContainsKey).ToList ();
            var albums = tracks.Select (t => Items [t].Get ("albumKey")).Distinct ().ToList ();
            var complete = albums.Where (a => Items [a].Tracks.All (user.Collection.Contains)).ToList ();
            var artists = albums.Select (a => Items [a].Get ("artistKey")).Distinct ();
            return new JsonObject {
                ["tracks"] = Array (tracks), ["albums"] = Array (complete), ["artists"] = Array (artists), ["playlists"] = Array (user.Subscribed)
            };
        }

        // Play counts of tracks by the given users.
        public IEnumerable<Tuple<string, int>> TopTracks (IEnumerable<User> users)
        {
            return users.SelectMany (u => u.Plays).GroupBy (p => p.Item1).Select (g => Tuple.Create (g.Key, g.Count ()))
                .OrderByDescending (t => t.Item2).ThenBy (t => t.Item1);
        }

        public void AddUpdate (string type, User owner, string field, JsonNode value)
        {
            var update = new JsonObject { ["type"] = type, ["owner"] = owner.Key, ["date"] = DateTime.UtcNow.ToString ("o") };
            if (field != null)
                update [field] = value;
            Updates.Add (update);
        }
    }
}
