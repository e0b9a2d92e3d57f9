// Part of the Selbevio web service stand-in: each method answers the app's call of its name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace SelbevioServer
{
    class Calls
    {
        public static readonly HashSet<string> Public = new HashSet<string> { "verifyEmail", "register", "checkForUpdate", "submitLog" };
        // The calls that change the catalog, which the server then keeps.
        public static readonly HashSet<string> Changes = new HashSet<string> {
            "addToCollection", "removeFromCollection", "addPlay", "follow", "unfollow", "createPlaylist", "addToPlaylist", "register"
        };

        readonly Server server;
        readonly Catalog catalog;
        readonly User me;
        readonly JsonObject args;

        public Calls (Server server, User me, JsonObject args)
        {
            this.server = server;
            catalog = server.CatalogData;
            this.me = me;
            this.args = args;
        }

        string Arg (string name) { return args [name] == null ? null : args [name].ToString (); }
        int Int (string name, int value) { return args [name] == null ? value : (int) args [name]; }

        Item Item (string name)
        {
            var item = catalog.Find (Arg (name));
            if (item == null)
                throw new Server.Failure (404, "not_found", "No such object");
            return item;
        }

        User UserArg { get { return (Item ("user") as User) ?? me; } }

        JsonObject Json (Item item) { return catalog.Json (item, me, server.BaseUrl); }

        // A page of a list: {"items": [...], "total": N}; each item's JSON as adjusted.
        JsonObject Page (IEnumerable<Item> items, Action<Item, JsonObject> adjust = null)
        {
            var all = items.ToList ();
            var page = all.Skip (Int ("start", 0)).Take (Int ("count", 25)).Select (i => {
                var json = Json (i);
                if (adjust != null)
                    adjust (i, json);
                return (JsonNode) json;
            });
            return new JsonObject { ["items"] = new JsonArray (page.ToArray ()), ["total"] = all.Count };
        }

        IEnumerable<Item> Keys (IEnumerable<string> keys)
        {
            return keys.Select (catalog.Find).Where (i => i != null);
        }

        // The user's collection, narrowed to the tracks the synced sources hold when the call names them.
        List<string> CollectionTracks ()
        {
            var keys = Arg ("keys");
            var synced = keys == null ? null : new HashSet<string> (Keys (keys.Split (new [] { ',' }, StringSplitOptions.RemoveEmptyEntries)).SelectMany (catalog.TracksOf));
            return UserArg.Collection.Where (t => synced == null || synced.Contains (t)).ToList ();
        }

        public JsonNode currentUser () { return Json (me); }

        public JsonNode get ()
        {
            return new JsonArray (Keys ((Arg ("keys") ?? "").Split (new [] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Select (i => (JsonNode) Json (i)).ToArray ());
        }

        public JsonNode getCollectionKeys () { return catalog.CollectionKeys (UserArg); }

        public JsonNode addToCollection () { return ChangeCollection (true); }
        public JsonNode removeFromCollection () { return ChangeCollection (false); }

        JsonNode ChangeCollection (bool add)
        {
            var item = Item ("key");
            if (item.Key [0] == 'p') {
                if (add) me.Subscribed.Add (item.Key); else me.Subscribed.Remove (item.Key);
            } else {
                foreach (var track in catalog.TracksOf (item))
                    if (add) me.Collection.Add (track); else me.Collection.Remove (track);
                if (add)
                    catalog.AddUpdate ("AddTrackToCollection", me, "albums", Catalog.Array (catalog.TracksOf (item).Select (t => catalog.Items [t].Get ("albumKey")).Distinct ()));
            }
            return catalog.CollectionKeys (me);
        }

        // The collection's artists, each with the count of its albums that the collection holds.
        public JsonNode getArtistsInCollection ()
        {
            var albums = Keys (CollectionTracks ().Select (t => catalog.Items [t].Get ("albumKey")).Distinct ()).ToList ();
            return Page (Keys (albums.Select (a => a.Get ("artistKey")).Distinct ()).OrderBy (a => a.Name),
                (artist, json) => json ["albumCount"] = albums.Count (a => a.Get ("artistKey") == artist.Key));
        }

        // An artist's albums in the collection, each with the tracks of it that the collection holds.
        public JsonNode getAlbumsForArtistInCollection ()
        {
            var artist = Item ("artist").Key;
            var tracks = CollectionTracks ();
            return Page (Keys (tracks.Select (t => catalog.Items [t].Get ("albumKey")).Distinct ()).Where (a => a.Get ("artistKey") == artist).OrderBy (a => a.Name),
                (album, json) => json ["trackKeys"] = Catalog.Array (album.Tracks.Where (tracks.Contains)));
        }

        public JsonNode getTracksForSource () { return Page (Keys (catalog.TracksOf (Item ("key")))); }
        public JsonNode getAlbumsForArtist () { var artist = Item ("artist").Key; return Page (catalog.OfType ('a').Where (a => a.Get ("artistKey") == artist)); }
        public JsonNode getTracksForArtist () { return Page (Keys (catalog.TracksOf (Item ("artist")))); }
        public JsonNode getNewReleases () { return Page (catalog.OfType ('a').OrderByDescending (a => a.Get ("releaseDate"))); }

        // The most played albums, artists, songs or playlists of everyone.
        public JsonNode getTopCharts ()
        {
            var tracks = catalog.TopTracks (catalog.Users).ToList ();
            switch (Arg ("type")) {
            case "tracks": return Page (Keys (tracks.Select (t => t.Item1)));
            case "artists": return Page (Keys (Rank (tracks, t => catalog.Items [catalog.Items [t].Get ("albumKey")].Get ("artistKey"))));
            case "playlists": return Page (catalog.OfType ('p').OrderByDescending (p => tracks.Where (t => p.Tracks.Contains (t.Item1)).Sum (t => t.Item2)).ThenBy (p => p.Key));
            default: return Page (Keys (Rank (tracks, t => catalog.Items [t].Get ("albumKey"))));
            }
        }

        static IEnumerable<string> Rank (IEnumerable<Tuple<string, int>> tracks, Func<string, string> group)
        {
            return tracks.GroupBy (t => group (t.Item1)).OrderByDescending (g => g.Sum (t => t.Item2)).ThenBy (g => g.Key).Select (g => g.Key);
        }

        // The albums a user (or their network, or everyone) has played most.
        public JsonNode getHeavyRotation ()
        {
            var user = UserArg;
            var users = Arg ("scope") == "everyone" ? catalog.Users : Arg ("scope") == "network" ? catalog.Users.Where (u => user.Following.Contains (u.Key)) : new [] { user };
            return Page (Keys (Rank (catalog.TopTracks (users), t => catalog.Items [t].Get ("albumKey"))));
        }

        public JsonNode getHistory ()
        {
            return Page (Keys (UserArg.Plays.OrderByDescending (p => p.Item2).Select (p => p.Item1)));
        }

        public JsonNode addPlay ()
        {
            me.Plays.Add (Tuple.Create (Item ("track").Key, DateTime.UtcNow));
            return true;
        }

        // Albums by artists of the user's albums that the user has not got, then the most played.
        public JsonNode getRecommendations ()
        {
            var user = UserArg;
            var owned = new HashSet<string> (user.Collection.Select (t => catalog.Items [t].Get ("albumKey")));
            var result = new JsonArray ();
            var seen = new HashSet<string> ();
            foreach (var album in catalog.OfType ('a').Where (a => !owned.Contains (a.Key))) {
                var similar = owned.Select (catalog.Find).FirstOrDefault (o => o.Get ("artistKey") == album.Get ("artistKey"));
                if (similar != null && seen.Add (album.Key))
                    result.Add (new JsonObject { ["album"] = Json (album), ["similarTo"] = Json (similar) });
            }
            foreach (var key in Rank (catalog.TopTracks (catalog.Users), t => catalog.Items [t].Get ("albumKey")))
                if (!owned.Contains (key) && seen.Add (key))
                    result.Add (new JsonObject { ["album"] = Json (catalog.Items [key]), ["similarTo"] = null });
            return new JsonArray (result.Take (Int ("count", 10)).Select (r => r.DeepClone ()).ToArray ());
        }

        public JsonNode getFollowers () { var user = UserArg; return Page (catalog.Users.Where (u => u.Following.Contains (user.Key))); }
        public JsonNode getFollowing () { return Page (Keys (UserArg.Following)); }

        public JsonNode follow ()
        {
            var user = Item ("user");
            if (me.Following.Add (user.Key))
                catalog.AddUpdate ("UserFollowed", me, "people", Catalog.Array (new [] { user.Key }));
            return true;
        }

        public JsonNode unfollow () { me.Following.Remove (Item ("user").Key); return true; }

        // The updates of the user, of the people they follow, or of everyone; latest first.
        public JsonNode getActivityStream ()
        {
            var user = UserArg;
            var scope = Arg ("scope");
            var updates = catalog.Updates.Where (u => scope == "everyone" || (string) u ["owner"] == user.Key
                || (scope != "you" && user.Following.Contains ((string) u ["owner"]))).OrderByDescending (u => (string) u ["date"]).ToList ();
            var page = updates.Skip (Int ("start", 0)).Take (Int ("count", 20)).Select (u => {
                var json = new JsonObject { ["type"] = (string) u ["type"], ["date"] = (string) u ["date"], ["owner"] = Json (catalog.Items [(string) u ["owner"]]) };
                if (u ["comment"] != null)
                    json ["comment"] = (string) u ["comment"];
                if (u ["item"] != null)
                    json ["item"] = Json (catalog.Items [(string) u ["item"]]);
                if (u ["playlist"] != null)
                    json ["playlist"] = Json (catalog.Items [(string) u ["playlist"]]);
                foreach (var list in new [] { "albums", "people" })
                    if (u [list] != null)
                        json [list] = new JsonArray (Keys (u [list].AsArray ().Select (k => (string) k)).Select (i => (JsonNode) Json (i)).ToArray ());
                return (JsonNode) json;
            });
            return new JsonObject { ["items"] = new JsonArray (page.ToArray ()), ["total"] = updates.Count };
        }

        public JsonNode getUserPlaylists ()
        {
            var user = UserArg;
            Func<IEnumerable<Item>, JsonNode> list = items => new JsonArray (items.Select (i => (JsonNode) Json (i)).ToArray ());
            var playlists = catalog.OfType ('p').ToList ();
            return new JsonObject {
                ["owned"] = list (playlists.Where (p => p.Get ("ownerKey") == user.Key)),
                ["collab"] = list (playlists.Where (p => p.Data ["collaborators"] != null && p.Data ["collaborators"].AsArray ().Any (c => (string) c == user.Key))),
                ["subscribed"] = list (Keys (user.Subscribed))
            };
        }

        public JsonNode createPlaylist ()
        {
            var name = Arg ("name");
            if (String.IsNullOrWhiteSpace (name))
                throw new Server.Failure (400, "invalid_name", "A playlist needs a name.");
            var playlist = new Item { Key = catalog.NewKey ('p'), Name = name, Data = new JsonObject { ["ownerKey"] = me.Key } };
            playlist.Tracks.AddRange (catalog.TracksOf (Item ("key")));
            catalog.Items [playlist.Key] = playlist;
            return Json (playlist);
        }

        public JsonNode addToPlaylist ()
        {
            var playlist = Item ("playlist");
            bool collaborator = playlist.Data ["collaborators"] != null && playlist.Data ["collaborators"].AsArray ().Any (c => (string) c == me.Key);
            if (playlist.Get ("ownerKey") != me.Key && !collaborator)
                throw new Server.Failure (403, "not_allowed", "You cannot edit this playlist.");
            playlist.Tracks.AddRange (catalog.TracksOf (Item ("key")).Where (t => !playlist.Tracks.Contains (t)));
            catalog.AddUpdate ("AddTrackToPlaylist", me, "playlist", playlist.Key);
            return Json (playlist);
        }

        JsonObject Search (string query, char type, IEnumerable<Item> items)
        {
            return Page (items.Where (i => i.Key [0] == type && i.Name.IndexOf (query, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy (i => i.Name));
        }

        public JsonNode search ()
        {
            var query = Arg ("query") ?? "";
            var items = catalog.Items.Values.ToList ();
            return new JsonObject {
                ["artist"] = Search (query, 'r', items), ["album"] = Search (query, 'a', items), ["track"] = Search (query, 't', items),
                ["playlist"] = Search (query, 'p', items), ["user"] = Search (query, 's', items)
            };
        }

        public JsonNode searchSuggestions ()
        {
            var query = Arg ("query") ?? "";
            return Page (catalog.Items.Values.Where (i => i.Name.StartsWith (query, StringComparison.OrdinalIgnoreCase)).OrderBy (i => i.Name));
        }

        // A Selbevio link: /artist/NAME/, /artist/NAME/album/NAME/, .../track/NAME/, /people/USERNAME/, /playlist/KEY/.
        public JsonNode getObjectFromUrl ()
        {
            var unescaped = (Arg ("url") ?? "").Split (new [] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select (Uri.UnescapeDataString).ToArray ();
            var parts = unescaped.Select (p => p.Replace ('_', ' ')).ToArray ();
            Func<char, string, Item> named = (type, name) => catalog.OfType (type).FirstOrDefault (i => String.Equals (i.Name, name, StringComparison.OrdinalIgnoreCase));
            Item found = null;
            if (parts.Length >= 2 && parts [0] == "people")
                found = catalog.Users.FirstOrDefault (u => u.Get ("username") == unescaped [1]);
            else if (parts.Length >= 2 && parts [0] == "playlist")
                found = catalog.Find (parts [1]);
            else if (parts.Length >= 2 && parts [0] == "artist") {
                found = named ('r', parts [1]);
                if (found != null && parts.Length >= 4 && parts [2] == "album")
                    found = catalog.OfType ('a').FirstOrDefault (a => a.Get ("artistKey") == found.Key && String.Equals (a.Name, parts [3], StringComparison.OrdinalIgnoreCase));
                if (found != null && parts.Length >= 6 && parts [4] == "track")
                    found = Keys (found.Tracks).FirstOrDefault (t => String.Equals (t.Name, parts [5], StringComparison.OrdinalIgnoreCase));
            }
            if (found == null)
                throw new Server.Failure (404, "not_found", "Nothing at " + Arg ("url"));
            return Json (found);
        }

        // Where a track's audio is: only for a paid account, on this device, for a streamable track.
        public JsonNode getPlaybackInfo ()
        {
            var track = Item ("track");
            if (me.PlayingElsewhere) {
                me.PlayingElsewhere = false;
                throw new Server.Failure (403, "playing_elsewhere", "You started playing on another device.");
            }
            if (!me.Paid)
                throw new Server.Failure (403, "not_allowed", "A subscription is needed to play music.");
            if (!catalog.CanStream (track.Key))
                throw new Server.Failure (404, "not_found", "This song cannot be played.");
            return new JsonObject { ["url"] = server.BaseUrl + "audio/" + track.Key, ["length"] = Server.Tone ((int) track.Data ["duration"]).Length, ["version"] = 1 };
        }

        public JsonNode getSubscriptionUrl () { return server.BaseUrl + "subscribe"; }
        public JsonNode setCarrierSubscription () { throw new Server.Failure (402, "not_available", "Carrier billing is not available."); }
        public JsonNode redeemGiftCard () { throw new Server.Failure (402, "invalid_code", "This gift card cannot be redeemed."); }
        public JsonNode startMobileTrial () { throw new Server.Failure (402, "not_eligible", "A mobile trial is not available for this account."); }
        public JsonNode submitLog ()
        {
            server.Keep ("logs", Arg ("kind"), String.Format ("App: {0}\nKind: {1}\nSubject: {2}\nUser: {3}\n\n{4}",
                Arg ("app"), Arg ("kind"), Arg ("subject"), me == null ? "" : me.Email, Arg ("log")));
            return true;
        }

        public JsonNode checkForUpdate ()
        {
            var version = new Version (Arg ("version") ?? "0.0");
            return new JsonObject {
                ["updateAvailable"] = new Version ((string) catalog.App ["latestVersion"]) > version,
                ["updateRequired"] = new Version ((string) catalog.App ["requiredVersion"]) > version,
                ["marketplaceIds"] = catalog.App ["marketplaceIds"].DeepClone ()
            };
        }

        // Sign-up: the link with its code is mailed to the address.
        public JsonNode verifyEmail ()
        {
            var email = Arg ("email");
            if (catalog.Users.Any (u => u.HasEmail (email)))
                throw new Server.Failure (409, "email_taken", "An account already uses this email address.");
            var code = Server.NewCode ();
            server.Confirmations [code] = email;
            server.Append ("codes.txt", code, email);
            server.Keep ("mail", email, "To: " + email + "\nSubject: Finish signing up for Selbevio\n\n" +
                "Open this link on your phone to finish signing up:\nhttp://selbevio.example/register/" + code + "/\n");
            return true;
        }

        public JsonNode register ()
        {
            string email;
            // An email that has an account since can't register again, with any of its codes.
            if (Arg ("code") == null || !server.Confirmations.TryGetValue (Arg ("code"), out email) || catalog.Users.Any (u => u.HasEmail (email)))
                throw new Server.Failure (400, "invalid_code", "This sign-up link is not valid.");
            if (catalog.Users.Any (u => u.Get ("username") == Arg ("username")))
                throw new Server.Failure (409, "username_taken", "This username is taken.");
            var user = new User {
                Key = catalog.NewKey ('s'), Name = Arg ("firstName") + " " + Arg ("lastName"), Email = email, Password = Arg ("password"),
                Data = new JsonObject {
                    ["firstName"] = Arg ("firstName"), ["lastName"] = Arg ("lastName"), ["username"] = Arg ("username"),
                    ["gender"] = Arg ("gender"), ["location"] = Arg ("location"), ["birthdate"] = Arg ("birthdate")
                }
            };
            catalog.Items [user.Key] = user;
            catalog.AddUpdate ("UserJoined", user, null, null);
            return new JsonObject { ["access_token"] = server.NewToken (user), ["email"] = email, ["user"] = catalog.Json (user, user, server.BaseUrl) };
        }

        JsonObject App ()
        {
            var app = catalog.Apps.FirstOrDefault (a => (string) a ["appKey"] == Arg ("appKey"));
            if (app == null)
                throw new Server.Failure (404, "not_found", "No such application.");
            return app;
        }

        public JsonNode getAppMetadata () { return new JsonObject { ["name"] = (string) App () ["name"] }; }

        public JsonNode authorizeApp ()
        {
            if ((string) App () ["appSecret"] != Arg ("appSecret"))
                throw new Server.Failure (401, "invalid_client", "The application's secret is wrong.");
            return new JsonObject { ["tokenKey"] = server.NewToken (me), ["tokenSecret"] = Guid.NewGuid ().ToString ("N") };
        }

        public JsonNode getPlaybackToken ()
        {
            if ((string) App () ["appSecret"] != Arg ("appSecret"))
                throw new Server.Failure (401, "invalid_client", "The application's secret is wrong.");
            return new JsonObject { ["token"] = server.NewToken (me) };
        }
    }
}
