using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Selbevio.Tests
{
    // One short test a job, through the app as the device runs it.
    public class JobTests
    {
        [Fact]
        public void LaunchUrlOpensWhatItNames ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // Accounts start unpaid, and an unpaid account gets the subscription dialog right
                // after sign-in (asserted in SpringboardOpensItsDestinations), so tests dismiss it
                // before going on.
                phone.Run ("dialog Dismiss", "open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("First Light | Night Signals");
                Assert.Contains ("activity SourceActivity", phone.Screen);
                phone.Run ("tap ib_action");
                // Night Signals starts in the collection, so tapping its action takes it out and
                // the button turns to its unadded image.
                phone.WaitFor ("ib_action (ImageButton) image btn_action_unadded_selector");
            }
        }

        [Fact]
        public void WrongPasswordShowsAnErrorAndTheFieldsComeBack ()
        {
            using (var phone = new Phone ()) {
                phone.Run ("tap sign_in_button", "type signin_email ana@example.com");
                // With an email but no password typed, the button stays disabled.
                Assert.Contains ("signin_button (Button) \"Sign In\" disabled", phone.Screen);
                phone.Run ("type signin_password nope", "tap signin_button");
                phone.WaitFor ("The email or password you entered is incorrect.");
                phone.Run ("dialog OK");
                // The newline right after each expected line checks that the line ends there: the
                // email is kept, and the button is no longer marked disabled.
                Assert.Contains ("signin_email (EditText) \"ana@example.com\"\n", phone.Screen);
                Assert.Contains ("signin_button (Button) \"Sign In\"\n", phone.Screen);
                // An email is the same in any letter case.
                phone.Run ("type signin_email Ana@Example.com", "type signin_password secret1", "tap signin_button");
                phone.WaitFor ("dialog: Terms of Service");
            }
        }

        [Fact]
        public void SpringboardOpensItsDestinations ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // The account is left unpaid here, and the subscription offer shows right after
                // sign-in.
                Assert.Contains ("dialog: Get Selbevio Unlimited Subscription", phone.Screen);
                Assert.Contains ("queue (LinearLayout) disabled", phone.Screen);
                phone.Run ("dialog Dismiss", "tap newReleases");
                phone.WaitFor ("[0] Paper Skies | Explicit | Mira Solace");
            }
        }

        [Fact]
        public void CollectionShowsArtistsAlbumsAndSongs ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "tap collection");
                phone.WaitFor ("[1] The Lanterns | 1 album");
                phone.Run ("item list 0");
                phone.WaitFor ("[0] Paper Skies | Explicit | Mira Solace | 1 song");
                phone.Run ("back", "item list 1");
                phone.WaitFor ("[1] More from The Lanterns");
                phone.Run ("item list 0");
                phone.WaitFor ("[3] Long Way Home | Night Signals");
                phone.Run ("ctxmenu list 2 Remove from Collection");
                // Opening the menu again shows the removal took: the song now offers Add to
                // Collection.
                phone.Run ("ctxmenu list 2");
                phone.WaitFor ("[Add to Collection]");
                phone.Run ("back", "back");
                // Back on the album list, Night Signals counts only the songs still in the
                // collection.
                phone.WaitFor ("[0] Night Signals | The Lanterns | 2 songs");
                phone.Run ("back", "search Lanterns");
                // Search shows 2 albums for The Lanterns, while the collection still shows 1 once
                // back from search: the collection counts only what was collected.
                phone.WaitFor ("2 albums");
                phone.Run ("back");
                phone.WaitFor ("[1] The Lanterns | 1 album");
            }
        }

        [Fact]
        public void ArtistShowsAlbumsSongsAndRadio ()
        {
            using (var phone = new Phone ()) {
                // Accounts start unpaid and an unpaid one may not stream, so the account is set
                // paid before anything plays.
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("open http://selbevio.example/artist/Mira_Solace/");
                phone.WaitFor ("[1] Paper Skies | Explicit | Mira Solace");
                Assert.Contains ("Glass Birds", phone.Screen);
                phone.Run ("menu Play Artist Radio");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                // The radio's first track is not fixed, so any of these three may be the one
                // playing.
                Assert.Matches ("track_name_text \\(TextView\\) \"(Paper Skies|Glass Birds|Morning Fold)\"", phone.Screen);
            }
        }

        [Fact]
        public void PlaylistsAndAddingToOne ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "tap playlists");
                phone.WaitFor ("[3] Quiet Hours | Ben Okafor | 2 songs");
                // Run returns the screen, which holds the menu just opened: a playlist's menu
                // offers no Add to Collection.
                Assert.Contains ("context menu: Road Trip", phone.Run ("ctxmenu list 1"));
                Assert.DoesNotContain ("Add to Collection", phone.Screen);
                phone.Run ("back", "item list 1");
                // Road Trip holds 3 songs before one is added below.
                phone.WaitFor ("tv_tertiary (TextView) \"3 songs\"");
                phone.Run ("open http://selbevio.example/artist/Copper_Vale/album/Slow_River/");
                phone.WaitFor ("Copper Dust");
                phone.Run ("ctxmenu list 2 Add to Playlist");
                phone.WaitFor ("New Playlist...");
                // Item 3 of the chooser is Road Trip, which then counts 4 songs.
                phone.Run ("item list 3");
                phone.WaitFor ("action bar: Slow River");
                phone.Run ("back");
                phone.WaitFor ("tv_tertiary (TextView) \"4 songs\"");
                phone.Run ("back");
                phone.WaitFor ("[1] Road Trip | Ana Ruiz | 4 songs");
                // Item 1 of the chooser is New Playlist...; the playlist it creates holds only the
                // song being added.
                phone.Run ("item list 1", "ctxmenu list 1 Add to Playlist", "item list 1", "type 0 Ana Sky", "dialog Create", "back");
                phone.WaitFor ("[2] Ana Sky | Ana Ruiz | 1 song");
            }
        }

        [Fact]
        public void SearchSuggestsAndSplitsResults ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "tap menu_search");
                Assert.Contains ("search box", phone.Screen);
                phone.Run ("search Slow");
                // The suggestion is checked right after typing, while the results are waited for
                // below.
                Assert.Contains ("suggestion: Slow River", phone.Screen);
                phone.WaitFor ("[1] Slow River | Copper Vale");
                phone.Run ("suggestion 0 Pap");
                phone.WaitFor ("[1] Paper Skies | Explicit | Mira Solace");
            }
        }

        [Fact]
        public void PlaybackPlaysPausesAndSkips ()
        {
            using (var phone = new Phone ()) {
                // Paid, so that the tracks may stream.
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Long Way Home");
                phone.Run ("item list 1");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                Assert.Contains ("track_name_text (TextView) \"First Light\"", phone.Screen);
                phone.Run ("tap play_button");
                phone.WaitFor ("play_button (ImageButton) image ic_media_play");
                phone.Run ("tap next_button");
                phone.WaitFor ("track_name_text (TextView) \"Static Hearts\"");
                // The audio is a tone as long as the track, so the time shown after seeking to 75
                // follows from Static Hearts' duration in the catalog.
                phone.Run ("tap play_button", "seek seek_bar 75");
                phone.WaitFor ("current_time_text (TextView) \"0:02\"");
                phone.Run ("tap source_actions_click_target");
                phone.WaitFor ("ib_action (ImageButton) image btn_action_unadded_selector");
                phone.Run ("tap toggle_view");
                phone.WaitFor ("primary_text (TextView) \"Static Hearts\"");
                phone.Run ("menu Settings", "tap submit_log_button");
                phone.WaitFor ("Thank you for helping us troubleshoot");
                // The service keeps one file for each submitted log, so exactly one is there, and
                // its user agent carries Android 4.1.2.
                Assert.Matches ("User Agent +: .*Android 4\\.1\\.2", File.ReadAllText (Directory.GetFiles (Path.Combine (phone.ServiceFolder, "logs")).Single ()));
            }
        }

        [Fact]
        public void UnpaidAccountMayNotStream ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Long Way Home");
                phone.Run ("item list 1");
                // This account was never set paid, so playing is refused.
                phone.WaitFor ("toast: Not allowed to play First Light");
            }
        }

        [Fact]
        public void PeopleActivityAndUserPage ()
        {
            using (var phone = new Phone (boot: false)) {
                // An update of a kind the app doesn't know still lets the stream load.
                phone.RestartWithCatalog ("\"updates\": [", "\"updates\": [{ \"type\": \"SharedStation\", \"owner\": \"s2\", \"date\": \"2026-12-01T09:00:00Z\" },");
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "tap activity_stream");
                phone.WaitFor ("Ben Okafor reviewed an album. | A slow burner.");
                phone.Run ("link list 0 Chen Wei");
                phone.WaitFor ("Chen Wei | Taipei");
                phone.Run ("tap follow_button");
                phone.WaitFor ("Unfollow");
                phone.Run ("tap followers_layout");
                phone.WaitFor ("Ana Ruiz | Lisbon");
                phone.Run ("back", "back", "back", "tap heavyRotation");
                phone.WaitFor ("[0] Night Signals | The Lanterns");
                phone.Run ("longtap list 0", "open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("ib_action (ImageButton) image btn_action_unadded_selector");
            }
        }

        [Fact]
        public void DiscoveryChartsAndRecommendations ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                phone.Run ("dialog Dismiss", "tap top_charts");
                phone.WaitFor ("[0] Night Signals | The Lanterns");
                phone.Run ("nav 2");
                phone.WaitFor ("[0] First Light | The Lanterns");
                phone.Run ("back", "tap recommended");
                phone.WaitFor ("Harbor Lights | The Lanterns | Similar to The Lanterns");
                // Tapping the row's action button adds it to the collection, so its menu then
                // offers the removal.
                phone.Run ("item list 0 ib_action", "ctxmenu list 0");
                phone.WaitFor ("[Remove from Collection]");
            }
        }

        [Fact]
        public void SignUpFromTheEmailedLink ()
        {
            using (var phone = new Phone ()) {
                foreach (var email in new [] { "dee@example.com", "DEE@example.com" }) {
                    phone.Run ("launch", "tap try_selbevio_button", "type signup_email " + email, "tap verify_button");
                    // The same address in other letters gets a mail of its own.
                    phone.WaitFor ("We just sent a message to " + email);
                }
                var links = Directory.GetFiles (Path.Combine (phone.ServiceFolder, "mail")).OrderBy (f => f)
                    .Select (f => "open " + Regex.Match (File.ReadAllText (f), "http://selbevio.example/register/\\w+/").Value).ToList ();
                phone.Restart ();
                // A link with no code opens the registration, which says so.
                phone.Run ("open http://selbevio.example/register/");
                phone.WaitFor ("dialog: Invalid confirmation code!");
                phone.Run ("dialog OK", "back");
                var profile = new [] { "type first_name Dee", "type last_name Lee", "type username dee_l", "type password abcdef", "type confirm abcdef",
                    "type location Oslo", "tap gender_button", "dialog Female", "tap birthdate_button", "dialog 1990-05-01", "tap save_button" };
                phone.Run (links [0]);
                phone.WaitFor ("activity SignUpRegistrationActivity");
                phone.Run (profile);
                phone.WaitFor ("dialog: Terms of Service");
                phone.Run ("dialog Accept");
                phone.WaitFor ("activity SpringboardActivity");
                phone.Run ("dialog Dismiss", "open http://selbevio.example/people/dee_l/");
                phone.WaitFor ("Dee Lee | Oslo");
                phone.Run ("menu Settings");
                phone.WaitFor ("email (TextView) \"dee@example.com\"");
                // A new boot keeps the new account signed in.
                phone.Boot ();
                phone.WaitFor ("activity SpringboardActivity");
                // The email has an account now: its other link, mailed to it in other letters, is refused on a new phone.
                Directory.Delete (Path.Combine (phone.DataRoot, "data"), true);
                phone.Boot ();
                phone.Run (links [1]);
                phone.WaitFor ("activity SignUpRegistrationActivity");
                phone.Run (profile);
                phone.WaitFor ("dialog: Terms of Service");
                phone.Run ("dialog Accept");
                phone.WaitFor ("This sign-up link is not valid.");
            }
        }

        [Fact]
        public void ThirdPartyAppIsAuthorized ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // A wrong secret still gets the consent screen, and it is refused only on Allow.
                phone.Run ("dialog Dismiss", "intent com.selbevio.android.ui.AUTHORIZE_THIRD_PARTY_APP extra.appkey=scrobbler extra.appsecret=wrong");
                phone.WaitFor ("would like to access your Selbevio account");
                phone.Run ("tap allow_button");
                phone.WaitFor ("The application's secret is wrong.");
                phone.Run ("dialog OK", "back", "intent com.selbevio.android.ui.AUTHORIZE_THIRD_PARTY_APP extra.appkey=scrobbler extra.appsecret=scrobbler-secret");
                phone.WaitFor ("would like to access your Selbevio account");
                phone.Run ("tap allow_button");
                phone.WaitFor ("activity SpringboardActivity");
                phone.Run ("bind com.selbevio.android.api.services.ISelbevioService scrobbler scrobbler-secret");
                // NewToken appends each token it issues to tokens.txt, so the first field of the
                // last line is the latest token.
                var issued = File.ReadAllLines (Path.Combine (phone.ServiceFolder, "tokens.txt")).Last ().Split (' ') [0];
                // The bound service hands out that latest token. The account was never set paid in
                // this test.
                Assert.Contains ("service: GetPlaybackToken = " + issued + "\n  service: GetUserSubscriptionType = 0\n  service: GetUsername = ana\n", phone.Screen);
            }
        }

        [Fact]
        public void SettingsGoOfflineAndRefuseAGiftCard ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // Another app's broadcast may not write a setting.
                phone.Run ("dialog Dismiss", "intent com.selbevio.android.settings.save settingName=Email settingValue=eve@example.com", "menu Settings");
                phone.WaitFor ("account_type (TextView) \"Free Account\"");
                Assert.Contains ("email (TextView) \"ana@example.com\"", phone.Screen);
                Assert.DoesNotContain ("company_address", phone.Screen);
                // Going offline turns the button to Go Online. Tapped again, the app is back
                // online, and only losing Wi-Fi then shows no connection.
                phone.Run ("tap toggle_connection");
                Assert.Contains ("toggle_connection (Button) \"Go Online\"", phone.Screen);
                phone.Run ("tap toggle_connection", "wifi off");
                Assert.Contains ("connection_status (TextView) \"No Network Connection\"", phone.Screen);
                phone.Run ("wifi on", "tap help_center");
                Assert.Contains ("browser: http://help.selbevio.example/", phone.Screen);
                phone.Run ("tap gift_card_button", "type 0 GIFT-1234", "dialog Redeem");
                // The service refuses every gift card.
                phone.WaitFor ("This gift card cannot be redeemed.");
                phone.Run ("dialog OK", "tap submit_log_button");
                phone.WaitFor ("Thank you for helping us troubleshoot");
                // Only this test submits a log, so Single finds it. The file starts with its kind,
                // its subject and the user's email.
                Assert.Contains ("Kind: user\nSubject: User submitted log\nUser: ana@example.com",
                    File.ReadAllText (Directory.GetFiles (Path.Combine (phone.ServiceFolder, "logs")).Single ()));
            }
        }

        [Fact]
        public void SyncStoresAnAlbumForOfflinePlayback ()
        {
            using (var phone = new Phone ()) {
                // Paid, so that the album may stream and sync.
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("tap collection", "nav 1");
                phone.WaitFor ("You haven't synced any songs to play offline.");
                phone.Run ("nav 0");
                phone.WaitFor ("[1] The Lanterns");
                phone.Run ("item list 1");
                phone.WaitFor ("More from The Lanterns");
                phone.Run ("ctxmenu list 0 Sync to Mobile", "menu Sync");
                // Syncing fetches each song's audio, so this waits with a limit of 30.
                phone.WaitFor ("header_secondary (TextView) \"Synced 3 songs\"", 30);
                Assert.DoesNotContain ("notification 100", phone.Screen);
                phone.Run ("back", "back", "nav 1");
                phone.WaitFor ("[0] The Lanterns | 1 album");
                // The synced view holds only The Lanterns. Mira Solace's album is in the
                // collection but not synced, so it stays out.
                Assert.DoesNotContain ("Mira Solace", phone.Screen);
                // After a restart, offline and with no service at all, the synced album shows and plays from its files.
                phone.Restart ();
                // The app is put offline before the service stops, so every step below runs
                // without the service.
                phone.Run ("dialog Dismiss", "menu Settings", "tap toggle_connection");
                phone.Server.Dispose ();
                phone.Run ("back", "tap collection", "nav 1");
                phone.WaitFor ("[0] The Lanterns | 1 album");
                phone.Run ("item list 0", "item list 0");
                phone.WaitFor ("[3] Long Way Home | Night Signals");
                phone.Run ("item list 1");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                Assert.Contains ("track_name_text (TextView) \"First Light\"", phone.Screen);
                // The widget shows the track playing from its synced file.
                Assert.Contains ("label_title (TextView) \"First Light\"", phone.Run ("widget"));
                phone.Run ("menu Sync", "item list 0");
                phone.WaitFor ("[3] Long Way Home | Night Signals");
                phone.Run ("back", "ctxmenu list 0 Remove from Mobile");
                phone.WaitFor ("header_secondary (TextView) \"Synced 0 songs\"");
                // Removing the album from the mobile deletes its audio files from the sdcard.
                Assert.Empty (Directory.GetFiles (Path.Combine (phone.DataRoot, "sdcard"), "*.wav", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void OldPreferencesMoveIntoTheSettingsDatabase ()
        {
            using (var phone = new Phone (boot: false)) {
                var prefs = Path.Combine (phone.DataRoot, "data", "com.selbevio.android", "shared_prefs");
                Directory.CreateDirectory (prefs);
                // The saved sign-in takes the app straight to the springboard at boot. Both old
                // numbers, at 0, read as Never once moved.
                File.WriteAllText (Path.Combine (prefs, "com.selbevio.android.settings.xml"),
                    "<map><string name=\"userName\">ana@example.com</string><string name=\"password\">secret1</string>" +
                    "<int name=\"backgroundSync\" value=\"0\" /><int name=\"highQualityStream2\" value=\"0\" /></map>");
                phone.Boot ();
                phone.WaitFor ("activity SpringboardActivity");
                phone.Run ("dialog Dismiss", "menu Settings");
                phone.WaitFor ("auto_sync_status (TextView) \"Never\"");
                Assert.Contains ("stream_quality_status (TextView) \"Never\"", phone.Screen);
            }
        }

        [Fact]
        public void OldBsonSettingsMoveIntoTheSettingsDatabase ()
        {
            using (var phone = new Phone (boot: false)) {
                var storage = Path.Combine (phone.DataRoot, "data", "com.selbevio.android", "files", ".config", ".isolated-storage");
                Directory.CreateDirectory (storage);
                // A BSON string ends in a NUL that its length counts, 16 bytes here.
                var email = System.Text.Encoding.UTF8.GetBytes ("ben@example.com\0");
                // The old app's password: AES-256-CBC under the app's key, a zero IV, zero padding.
                var password = new byte [16];
                // secret2 fills 7 bytes, and the rest of the 16-byte block stays zero.
                System.Text.Encoding.UTF8.GetBytes ("secret2").CopyTo (password, 0);
                using (var aes = System.Security.Cryptography.Aes.Create ()) {
                    aes.Key = Selbevio.Net.Secret.CryptoHelper.AES_KEY;
                    password = aes.EncryptCbc (password, new byte [16], System.Security.Cryptography.PaddingMode.None);
                }
                // A BSON document: a type 2 (string) element named Email, a type 5 (binary,
                // subtype 0) element named Password, then the closing 0. Sizes: 1+6+4+16 = 27,
                // 1+9+4+1+16 = 31, plus 1 = 59 bytes.
                var element = new byte [] { 2 }.Concat (System.Text.Encoding.UTF8.GetBytes ("Email\0")).Concat (System.BitConverter.GetBytes (email.Length)).Concat (email)
                    .Concat (new byte [] { 5 }).Concat (System.Text.Encoding.UTF8.GetBytes ("Password\0")).Concat (System.BitConverter.GetBytes (password.Length)).Concat (new byte [] { 0 }).Concat (password)
                    .Concat (new byte [] { 0 }).ToArray ();
                // The document's length counts its own 4-byte prefix: 59 + 4 = 63.
                File.WriteAllBytes (Path.Combine (storage, "selbevio.txt"), System.BitConverter.GetBytes (element.Length + 4).Concat (element).ToArray ());
                phone.Boot ();
                phone.WaitFor ("activity SpringboardActivity");
                // The old file is gone once its settings have moved.
                Assert.False (File.Exists (Path.Combine (storage, "selbevio.txt")));
                // After a restart, the email still comes from the settings database.
                phone.Restart ();
                phone.WaitFor ("activity SpringboardActivity");
                phone.Run ("dialog Dismiss", "menu Settings");
                phone.WaitFor ("email (TextView) \"ben@example.com\"");
            }
        }

        [Fact]
        public void PlayingElsewhereSignsOut ()
        {
            using (var phone = new Phone ()) {
                // Paid, so that a play reaches the service's check for another device.
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                // From here the service treats the user as playing on another device, and the next
                // play signs the app out.
                phone.Server.PlayElsewhere ("ana@example.com");
                phone.Run ("dialog Dismiss", "tap collection");
                phone.WaitFor ("[1] The Lanterns");
                phone.Run ("item list 1", "item list 0");
                phone.WaitFor ("First Light");
                phone.Run ("item list 1");
                phone.WaitFor ("activity SignInActivity");
                Assert.Contains ("You have been logged out because you started playing from another location.", phone.Screen);
                // Only the password is typed, because the email is still filled in after the
                // sign-out.
                phone.Run ("dialog OK", "type signin_password secret1", "tap signin_button");
                phone.WaitFor ("activity SpringboardActivity");
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Long Way Home");
                phone.Run ("item list 2");
                phone.WaitFor ("track_name_text (TextView) \"Static Hearts\"");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
            }
        }

        [Fact]
        public void UpdateRequiredAtStart ()
        {
            using (var phone = new Phone (boot: false)) {
                // Set before booting, so the app's first check already finds version 2.0 required.
                phone.Server.SetLatestVersion ("2.0", "2.0");
                phone.Boot ();
                phone.WaitFor ("home screen");
                phone.Run ("launch");
                Assert.Contains ("dialog: Required Update Available", phone.Screen);
                phone.Run ("dialog Update");
                Assert.Contains ("other app: market://details?id=com.selbevio.android", phone.Screen);
            }
        }

        [Fact]
        public void CrashIsReportedToTheService ()
        {
            using (var phone = new Phone (boot: false)) {
                // The report keeps the log's latest lines.
                Directory.CreateDirectory (phone.DataRoot);
                File.WriteAllLines (Path.Combine (phone.DataRoot, "logcat.txt"), Enumerable.Repeat ("older line", 300));
                phone.Boot ();
                // Thrown on the app's side and caught by nothing, so the app's crash handling has
                // to report it.
                phone.PostToApp (() => throw new System.InvalidOperationException ("Nothing caught this."));
                Assert.Contains ("crash: System.InvalidOperationException", phone.Run ("screen"));
                var logs = Path.Combine (phone.ServiceFolder, "logs");
                // The report reaches the service on its own time, so the folder is waited for up
                // to 50 × 100 ms, 5 seconds.
                for (int i = 0; i < 50 && !Directory.Exists (logs); i++)
                    System.Threading.Thread.Sleep (100);
                var report = File.ReadAllText (Directory.GetFiles (logs).Single ());
                Assert.Contains ("Kind: crash\nSubject: Nothing caught this.", report);
                Assert.Contains ("AndroidSession: Network available: WIFI", report);
            }
        }
    }
}
