using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Local;
using Selbevio.Local.Sqlite;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Xunit;

namespace Selbevio.Tests
{
    // The rules the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void PlaySequenceEndsRepeatsAndSkips ()
        {
            using (var phone = new Phone (boot: false)) {
                // The replacement inserts "canStream": false right after the key of the catalog
                // entry t2, so the service offers that one track as not streamable; it runs before
                // the first Boot, since the phone was made with boot: false.
                phone.RestartWithCatalog ("\"key\": \"t2\",", "\"key\": \"t2\", \"canStream\": false,");
                // The account is made paid before signing in, so its tracks may stream at all.
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Long Way Home");
                phone.Run ("item list 3");
                // The pause icon is the sign that the tapped row is playing.
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                // With looping off, next from this row stops playback instead of moving on: the
                // play icon returns and the track name stays Long Way Home.
                phone.Run ("tap next_button");
                Assert.Contains ("play_button (ImageButton) image ic_media_play", phone.Screen);
                Assert.Contains ("track_name_text (TextView) \"Long Way Home\"", phone.Screen);
                // With looping on, next from the same row wraps around and plays First Light.
                phone.Run ("tap loop_button", "tap play_button", "tap next_button");
                phone.WaitFor ("track_name_text (TextView) \"First Light\"");
                // The second tap on loop_button switches to repeating one track, which the icon in
                // the next assert shows.
                phone.Run ("tap previous_button", "tap loop_button");
                Assert.Contains ("loop_button (ImageButton) image ic_repeat_track_light", phone.Screen);
                // After six seconds the same track is still named and still playing, so the repeat
                // replays it rather than advancing.
                phone.Run ("wait 6");
                Assert.Contains ("track_name_text (TextView) \"First Light\"", phone.Screen);
                Assert.Contains ("play_button (ImageButton) image ic_media_pause", phone.Screen);
                // A repeated track that can't be found gives way to the next.
                phone.Run ("tap next_button");
                // The step after the repeated track skips the one it can't stream and lands on
                // Long Way Home.
                phone.WaitFor ("track_name_text (TextView) \"Long Way Home\"");
            }
        }

        // The link a sign-up mailed, opened on the device.
        // restart: the link is opened after a new start, over the intro alone.
        static void OpenSignUpLink (Phone phone, string email, bool restart = false)
        {
            phone.Run ("tap try_selbevio_button", "type signup_email " + email, "tap verify_button");
            phone.WaitFor ("We just sent a message to " + email);
            var mail = File.ReadAllText (Directory.GetFiles (Path.Combine (phone.ServiceFolder, "mail"), "*" + email + ".txt").Single ());
            // The restart comes after the mail is read and before the link opens, so the link
            // reaches a freshly started app.
            if (restart)
                phone.Restart ();
            // If no register link matches, Value is empty, "open " goes to the device with no
            // address, and the WaitFor below fails.
            phone.Run ("open " + Regex.Match (mail, "http://selbevio.example/register/\\w+/").Value);
            phone.WaitFor ("activity SignUpRegistrationActivity");
        }

        [Fact]
        public void RegistrationRefusesWhatItMust ()
        {
            using (var phone = new Phone ()) {
                phone.Run ("tap try_selbevio_button", "type signup_email Ana@Example.com", "tap verify_button");
                phone.WaitFor ("An account already uses this email address.");
                phone.Run ("dialog OK", "back");
                OpenSignUpLink (phone, "eve@example.com");
                // Every field is filled, so only the mismatched confirmation should be refused on
                // the first save.
                phone.Run ("type first_name Eve", "type last_name Lee", "type username ana", "type password abcdef", "type confirm abcdeg",
                    "type location Oslo", "tap gender_button", "dialog Female", "tap birthdate_button", "dialog 2020-05-01", "tap save_button");
                Assert.Contains ("The passwords do not match.", phone.Screen);
                phone.Run ("dialog OK", "type confirm abcdef", "tap save_button");
                // A 2020 birthdate is refused for age once the passwords match.
                Assert.Contains ("You must be at least 13 years old to sign up.", phone.Screen);
                // With an adult birthdate, the terms are accepted before the service is asked; the
                // username ana is then refused and the app stays on the registration screen.
                phone.Run ("dialog OK", "tap birthdate_button", "dialog 1990-05-01", "tap save_button", "dialog Accept");
                phone.WaitFor ("This username is taken.");
                Assert.Contains ("activity SignUpRegistrationActivity", phone.Screen);
            }
        }

        // On a Syrafen phone the sign-up offers the carrier's subscription, and carries it out over the
        // mobile network: the billing stand-in's refusal shows on the springboard.
        [Fact]
        public void CarrierSignUpSubscribesThroughTheCarrier ()
        {
            // The SIM is set before the Phone is created so that the device boots as a carrier
            // phone; the finally clears it for the tests that follow.
            Environment.SetEnvironmentVariable ("DEVICE_SIM", "310999 Syrafen");
            try {
                using (var phone = new Phone ()) {
                    OpenSignUpLink (phone, "fay@example.com", true);
                    phone.Run ("type first_name Fay", "type last_name Lee", "type username fay", "type password abcdef", "type confirm abcdef",
                        "type location Oslo", "tap gender_button", "dialog Female", "tap birthdate_button", "dialog 1990-05-01",
                        "tap syrafen_subscribe_option", "tap save_button");
                    // Accepting the terms must not send the app to the home screen, even though
                    // the carrier subscription then fails.
                    Assert.DoesNotContain ("home screen", phone.Run ("dialog Accept"));
                    phone.WaitFor ("Carrier billing is not available.");
                    Assert.Contains ("activity SpringboardActivity", phone.Screen);
                    // No status bar line may show after the refusal.
                    Assert.DoesNotContain ("status bar:", phone.Screen);
                }
            } finally {
                Environment.SetEnvironmentVariable ("DEVICE_SIM", null);
            }
        }

        // Subscribing on a carrier phone waits for its mobile network and stays busy until the carrier
        // answers; on that network the sync manager is not offline.
        [Fact]
        public void CarrierPhoneSubscribesAndSyncsOnItsMobileNetwork ()
        {
            Environment.SetEnvironmentVariable ("DEVICE_SIM", "310999 Syrafen");
            try {
                using (var phone = new Phone ()) {
                    phone.SignIn ();
                    // The subscription nag shown after signing in is dismissed first.
                    var waiting = phone.Run ("dialog Dismiss", "menu Settings", "tap subscribe_button");
                    // Either the progress indicator is still up or the refusal has already come
                    // back; both mean the button waited for the carrier.
                    Assert.True (waiting.Contains ("subscribe_progress_indicator") || waiting.Contains ("Carrier billing is not available."), waiting);
                    phone.WaitFor ("Carrier billing is not available.");
                    // After the refusal, the button is back to its plain label.
                    Assert.Contains ("subscribe_button (Button) \"Subscribe\"", phone.Screen);
                    // With wifi off, only the mobile network is left, and the sync page must show
                    // its empty state rather than an offline one.
                    phone.Run ("dialog OK", "wifi off", "menu Sync");
                    phone.WaitFor ("status bar: mobile network");
                    Assert.Contains ("header_primary (TextView) \"No songs to sync\"", phone.Screen);
                }
            } finally {
                Environment.SetEnvironmentVariable ("DEVICE_SIM", null);
            }
        }

        [Fact]
        public void OldAppSignInThatFailsLeavesTheSignInScreen ()
        {
            using (var phone = new Phone (boot: false)) {
                // A settings file is written before the first Boot, holding a stored user name
                // with a password the service won't accept.
                var prefs = Path.Combine (phone.DataRoot, "data", "com.selbevio.android", "shared_prefs");
                Directory.CreateDirectory (prefs);
                File.WriteAllText (Path.Combine (prefs, "com.selbevio.android.settings.xml"),
                    "<map><string name=\"userName\">ana@example.com</string><string name=\"password\">changed</string></map>");
                phone.Boot ();
                // The one-second wait lets the automatic sign-in with the stored password fail;
                // the sign-in screen then keeps the stored email.
                phone.Run ("wait 1", "tap sign_in_button");
                Assert.Contains ("signin_email (EditText) \"ana@example.com\"", phone.Screen);
            }
        }

        [Fact]
        public void DeclinedTermsLeaveTheApp ()
        {
            using (var phone = new Phone ()) {
                phone.Run ("tap sign_in_button", "type signin_email ana@example.com", "type signin_password secret1", "tap signin_button");
                phone.WaitFor ("dialog: Terms of Service");
                // Cancelling the terms leaves the app for the home screen.
                Assert.Contains ("home screen", phone.Run ("dialog Cancel"));
                phone.Run ("launch");
                // Launching again shows the intro, so the declined sign-in left no session behind.
                Assert.Contains ("activity IntroActivity", phone.Screen);
            }
        }

        // Another user's pages name them; empty lists say why.
        [Fact]
        public void PagesNameTheirUserAndSayWhenEmpty ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // nav 1 opens the user's own activity list, which is empty for this account.
                phone.Run ("dialog Dismiss", "tap activity_stream", "nav 1");
                phone.WaitFor ("empty_primary (TextView) \"You don't have any activity.\"");
                // On another user's page the empty message and the action bar use that user's
                // name.
                phone.Run ("back", "open http://selbevio.example/people/chen/", "item list 2");
                phone.WaitFor ("empty_primary (TextView) \"Chen has no activity.\"");
                Assert.Contains ("action bar: Chen's Recent Activity", phone.Screen);
                phone.Run ("back", "item list 0 playlists_layout");
                phone.WaitFor ("[0] Chen's Playlists");
                phone.Run ("back", "item list 1");
                phone.WaitFor ("action bar: Chen's Heavy Rotation");
            }
        }

        // The player's list: the row that was played, each track's artist in a playlist, and its album in
        // an album played after it, on the earlier player screen too. A track's album opens as the service
        // describes it.
        [Fact]
        public void PlayerListShowsWhatPlays ()
        {
            using (var phone = new Phone ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                // Starting row 2 of the history and flipping to the list shows that row selected,
                // with the track's artist.
                phone.Run ("tap history", "item list 2", "tap button_flipper");
                phone.WaitFor ("[2] First Light | The Lanterns (selected)");
                phone.Run ("open http://selbevio.example/playlist/p1/", "item list 2", "tap button_flipper");
                phone.WaitFor ("[1] Paper Skies | Mira Solace (selected)");
                // Go to Album opens the album under the name the service gives it, Paper Skies.
                phone.Run ("ctxmenu list_view 1 Go to Album");
                phone.WaitFor ("action bar: Paper Skies");
                // A track played from an album shows its album name in the list, not its artist.
                phone.Run ("back", "open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/", "item list 1", "tap button_flipper");
                phone.WaitFor ("[0] First Light | Night Signals (selected)");
                // Going back to the earlier player screen shows the same list and the same
                // selection.
                phone.Run ("back", "back");
                phone.WaitFor ("[0] First Light | Night Signals (selected)");
            }
        }

        // The start's nag follows the account as the service answers it; a change it tells shows the offer.
        [Fact]
        public void SubscriptionNagFollowsTheServicesAnswer ()
        {
            using (var phone = new Phone ()) {
                // Signing in as unpaid, then making the account paid and booting again, tests that
                // the nag follows the service's current answer.
                phone.SignIn ();
                phone.Server.SetPaid ("ana@example.com", true);
                phone.Boot ();
                phone.WaitFor ("activity SpringboardActivity");
                // A second passes with no dialog while the account is paid.
                Assert.DoesNotContain ("dialog:", phone.Run ("wait 1"));
                // The account turns unpaid while the app is running; opening Settings is enough
                // for the app to learn of it and show the offer.
                phone.Server.SetPaid ("ana@example.com", false);
                phone.Run ("menu Settings");
                phone.WaitFor ("dialog: Get Selbevio Unlimited Subscription");
            }
        }

        // A play counts once half of it has been heard, not when it ends before that; back to the start
        // of a track, it counts again.
        [Fact]
        public void ReplayFromTheStartCountsAgain ()
        {
            using (var phone = new Phone ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/", "item list 2");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                // The first track is paused, sought to 95 and resumed, so it ends without half of
                // it having been heard and must not be counted.
                phone.Run ("tap play_button", "seek seek_bar 95", "tap play_button");
                phone.WaitFor ("track_name_text (TextView) \"Long Way Home\"");
                // Long Way Home plays for 3.5 seconds, goes back to its start and plays 3.5
                // seconds more, so it is counted twice, as rows [0] and [1].
                phone.Run ("wait 3.5", "tap previous_button", "wait 3.5", "back", "back", "tap history");
                phone.WaitFor ("[1] Long Way Home");
                Assert.Contains ("[0] Long Way Home", phone.Screen);
                Assert.DoesNotContain ("Static Hearts", phone.Screen);
            }
        }

        // What the sync manager counts: distinct tracks, what a source has gained (synced as auto sync
        // allows), and failures once the account may not stream; synced tracks then may not play either.
        [Fact]
        public void SyncCountsWhatItHoldsWaitsForAndCannotGet ()
        {
            using (var phone = new Phone ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("tap playlists");
                phone.WaitFor ("[5] Best of Copper Vale");
                // Playlists 1 and 5 share tracks, so the header counts distinct tracks: four.
                phone.Run ("ctxmenu list 1 Sync to Mobile", "ctxmenu list 5 Sync to Mobile", "menu Sync");
                // The first sync downloads real files, so it gets a 30-second limit instead of the
                // default 10.
                phone.WaitFor ("header_secondary (TextView) \"Synced 4 songs\"", 30);
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Static Hearts");
                // The track added to Road Trip, a synced playlist, becomes one more song to sync:
                // the count rises to five.
                phone.Run ("ctxmenu list 2 Add to Playlist");
                phone.WaitFor ("[3] Road Trip");
                phone.Run ("item list 3", "menu Sync");
                phone.WaitFor ("header_secondary (TextView) \"Synced 5 songs\"");
                phone.Run ("item list 0");
                phone.WaitFor ("action bar: Road Trip");
                // Once the account is unpaid, the new source's two tracks fail, and already synced
                // tracks may not play either, as the toast shows.
                phone.Server.SetPaid ("ana@example.com", false);
                phone.Run ("open http://selbevio.example/artist/Mira_Solace/");
                phone.WaitFor ("[1] Paper Skies");
                phone.Run ("ctxmenu list 1 Sync to Mobile", "menu Sync");
                phone.WaitFor ("header_primary (TextView) \"Unable to sync 2 songs\"");
                phone.Run ("ctxmenu list 0 Play");
                phone.WaitFor ("toast: Not allowed to play First Light");
            }
        }

        // A sync waits for auto sync to be allowed. With no network and no service, Playlists lists the synced
        // ones, a playlist opens with its synced songs, and the queue lists what plays, all without asking
        // for a connection.
        [Fact]
        public void SyncWaitsForItsModeAndPlaylistsAndQueueWorkOffline ()
        {
            using (var phone = new Phone ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                // Auto sync is switched off first, so the synced playlist can only wait.
                phone.Run ("menu Settings", "tap auto_sync_option", "dialog Don't Sync Automatically", "back", "tap playlists");
                phone.WaitFor ("[1] Road Trip");
                phone.Run ("ctxmenu list 1 Sync to Mobile", "menu Sync");
                phone.WaitFor ("header_primary (TextView) \"Waiting to sync 3 songs\"");
                phone.Run ("menu Settings", "tap auto_sync_option", "dialog Sync Automatically", "back");
                // Turning auto sync back on starts the waiting sync.
                phone.WaitFor ("header_secondary (TextView) \"Synced 3 songs\"", 30);
                // The service is shut down and wifi turned off, so everything that follows must
                // come from what is on the device.
                phone.Server.Dispose ();
                phone.Run ("wifi off", "back", "back", "tap playlists");
                // Only the synced playlist is listed, with its song count; Quiet Hours is not.
                phone.WaitFor ("[1] Road Trip | Ana Ruiz | 3 songs");
                Assert.DoesNotContain ("Quiet Hours", phone.Screen);
                phone.Run ("item list 1");
                phone.WaitFor ("[3] Slow River | Copper Vale");
                phone.Run ("item list 2");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                // The queue lists the playing track with its artist and album, and no dialog asks
                // for a connection.
                phone.Run ("back", "back", "back", "tap queue");
                phone.WaitFor ("[2] Slow River | Copper Vale | Slow River");
                Assert.DoesNotContain ("dialog:", phone.Screen);
            }
        }

        // An image fetch holds no thread while the service takes its time: the player's stream work
        // would wait for one.
        [Fact]
        public void ImageFetchesHoldNoThreadWhileTheyWait ()
        {
            // The listener accepts connections but never answers, so each image fetch waits for as
            // long as the test runs.
            var listener = new System.Net.Sockets.TcpListener (IPAddress.Loopback, 0);
            listener.Start ();
            var accepted = new List<System.Net.Sockets.Socket> ();
            try {
                // GetAvailableThreads gives the pool threads still free, so before minus after is
                // how many threads the fetches hold.
                ThreadPool.GetAvailableThreads (out int before, out int io);
                var store = new Selbevio.Data.Images.ImageStore ();
                for (int i = 0; i < 40; i++)
                    store.Get (new Uri ("http://" + listener.LocalEndpoint + "/image/" + i), 0, 0, (uri, image) => { });
                // Pending connections are accepted every 10 ms until all 40 fetches have connected
                // or 10 seconds have passed.
                for (int waited = 0; accepted.Count < 40 && waited < 10000; waited += 10) {
                    while (listener.Pending ())
                        accepted.Add (listener.AcceptSocket ());
                    Thread.Sleep (10);
                }
                // The extra 200 ms lets any thread that would block on a reply reach that point
                // before the second count.
                Thread.Sleep (200);
                ThreadPool.GetAvailableThreads (out int after, out io);
                Assert.Equal (40, accepted.Count);
                // Some threads may be busy for other reasons; fewer than 10 out of 40 fetches
                // shows that the waiting fetches hold none.
                Assert.True (before - after < 10, (before - after) + " threads wait for images");
            } finally {
                listener.Stop ();
                accepted.ForEach (socket => socket.Close ());
            }
        }

        [Fact]
        public void ListPagesAddRangesUntilTheTotal ()
        {
            // With a total of 5, HasMore stays true until five items have been added.
            var list = new ListModel<string> { TotalCount = 5 };
            var ranges = new List<string> ();
            // RangeAdded passes the first new index and the count, so two adds of 2 and 3 items
            // give 0+2 and 2+3.
            list.RangeAdded += (start, count) => ranges.Add (start + "+" + count);
            list.AddRange (new [] { "a", "b" });
            Assert.True (list.HasMore);
            list.AddRange (new [] { "c", "d", "e" });
            Assert.False (list.HasMore);
            Assert.Equal (new [] { "0+2", "2+3" }, ranges);
            // Items keep their order across pages: index 3 is d, the second item of the second
            // range.
            Assert.Equal ("d", list [3]);
        }

        // A session of this process, as the player process has one, with its settings in a file.
        class TestSession : SessionImplementationBase
        {
            /// <summary>
            /// The session's settings live in a SQLite file under the phone's data folder; it is
            /// opened once, in the constructor.
            /// </summary>
            readonly SqliteSettings settings;

            public TestSession (string path)
            {
                settings = new SqliteSettings (path, false);
                settings.Open ();
            }

            /// <summary>
            /// Every property below returns a fixed value, so the session always describes the same
            /// device.
            /// </summary>
            public override ISettings Settings { get { return settings; } }
            public override string AppId { get { return "com.selbevio.tests"; } }
            public override string AppVersion { get { return "1.0"; } }
            public override string SystemModel { get { return "tests"; } }
            public override string SystemVersion { get { return "1"; } }
            public override JsonObject SystemExtendedInfo { get { return new JsonObject (); } }
            public override SelbevioDeviceType DeviceType { get { return SelbevioDeviceType.AndroidPhone; } }
            public override string DeviceId { get { return "tests"; } }
            protected override string OAuthClientId { get { return "YOUR_OAUTH_CLIENT_ID"; } }
            protected override string OAuthClientSecret { get { return "secret"; } }
        }

        [Fact]
        public async Task ProxyStartsPastBusyPortsAndServesAStreamAndARange ()
        {
            using (var phone = new Phone (boot: false))
            using (var http = new HttpClient ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                FileStore.SetStorageProvider (phone.DataRoot, new FileStorageProvider ());
                // Session.Implementation must be set before Session.SignIn, since the sign-in goes
                // through it.
                Session.Implementation = new TestSession (Path.Combine (phone.DataRoot, "settings.db"));
                var signed_in = new ManualResetEvent (false);
                Session.SignIn ("ana@example.com", "secret1", result => signed_in.Set ());
                // The callback fires whether or not the sign-in worked, so IsAuthenticated is also
                // checked.
                Assert.True (signed_in.WaitOne (10000) && Session.IsAuthenticated);

                var proxy = AudioStreamHttpProxy.Instance;
                // The proxy serves the streams that this stream manager loads.
                proxy.StreamManager = new AudioStreamManager ();
                // Three of four ports it may pick are busy: a start goes on to another until one is free.
                var busy = new List<System.Net.Sockets.TcpListener> ();
                // Each port from 49152 to 65534 not divisible by 4 is bound where possible; a port
                // already in use throws and is passed over.
                for (int port = 49152; port < 65535; port++)
                    if (port % 4 != 0)
                        try {
                            busy.Add (new System.Net.Sockets.TcpListener (IPAddress.Loopback, port));
                            busy [busy.Count - 1].Start ();
                        } catch (System.Net.Sockets.SocketException) {
                        }
                try {
                    // Five starts and stops, then a lasting start: each must find one of the ports
                    // still free.
                    for (int i = 0; i < 5; i++) {
                        proxy.Start ();
                        proxy.Stop ();
                    }
                    proxy.Start ();
                } finally {
                    // The blocking listeners are stopped even if a start throws, so the ports free
                    // up for later tests.
                    busy.ForEach (listener => listener.Stop ());
                }
                try {
                    // The catalog is unchanged in this test, so t2 can stream.
                    var stream = proxy.StreamManager.Load (new PlaybackKey (new ObjectKey ("t2"), 0), false, true);
                    var ready = new ManualResetEvent (false);
                    stream.Ready += s => ready.Set ();
                    // Ready may already have fired before the handler was added, so IsReady is
                    // checked first.
                    Assert.True (stream.IsReady || ready.WaitOne (10000));
                    var uri = proxy.RegisterStream (stream, false);
                    var tone = SelbevioServer.Server.Tone (3);

                    Assert.Equal (tone, await http.GetByteArrayAsync (uri));

                    var request = new HttpRequestMessage (HttpMethod.Get, uri);
                    // A range open at its end asks for byte 1000 onward; for a 5000-byte tone the
                    // header would read bytes 1000-4999/5000.
                    request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue (1000, null);
                    var response = await http.SendAsync (request);
                    Assert.Equal (HttpStatusCode.PartialContent, response.StatusCode);
                    Assert.Equal ("bytes 1000-" + (tone.Length - 1) + "/" + tone.Length, response.Content.Headers.ContentRange.ToString ());
                    Assert.Equal (tone [1000..], await response.Content.ReadAsByteArrayAsync ());

                    // A name resolved beside the registered one was never registered, so the proxy
                    // answers 404.
                    Assert.Equal (HttpStatusCode.NotFound, (await http.GetAsync (new Uri (uri, "t9.mp3"))).StatusCode);

                    // A plain stream: asked for all of it from byte zero, and one that ends before its length.
                    var whole = new HttpRequestMessage (HttpMethod.Get, proxy.RegisterStream (new ObjectKey ("t2"), new MemoryStream (tone), tone.Length));
                    whole.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue (0, null);
                    Assert.Equal (tone, await (await http.SendAsync (whole)).Content.ReadAsByteArrayAsync ());
                    using (var cancel = new CancellationTokenSource (10000)) {
                        // The declared length is ten bytes more than the stream holds; the request
                        // must end on its own within ten seconds, and an exception other than
                        // cancellation, or none, shows that it did.
                        var error = await Record.ExceptionAsync (() => http.GetByteArrayAsync (proxy.RegisterStream (new ObjectKey ("t2"), new MemoryStream (tone), tone.Length + 10), cancel.Token));
                        Assert.False (error is OperationCanceledException);
                    }
                } finally {
                    proxy.Stop ();
                    // Pooled SQLite connections are cleared so settings.db is not held open when
                    // Phone.Dispose deletes the data folder.
                    Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools ();
                }
            }
        }
    }
}
