using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Ipc;
using Selbevio.Local;
using Selbevio.Local.Sqlite;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Selbevio.Player.Ipc;
using Xunit;

namespace Selbevio.Tests
{
    // The rules the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void PlaySequenceEndsRepeatsAndSkips ()
        {
            using (var phone = new Phone ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                phone.SignIn ();
                phone.Run ("open http://selbevio.example/artist/The_Lanterns/album/Night_Signals/");
                phone.WaitFor ("Long Way Home");
                phone.Run ("item list 3");
                phone.WaitFor ("play_button (ImageButton) image ic_media_pause");
                phone.Run ("tap next_button");
                Assert.Contains ("play_button (ImageButton) image ic_media_play", phone.Screen);
                Assert.Contains ("track_name_text (TextView) \"Long Way Home\"", phone.Screen);
                phone.Run ("tap loop_button", "tap play_button", "tap next_button");
                phone.WaitFor ("track_name_text (TextView) \"First Light\"");
                phone.Run ("tap previous_button", "tap loop_button");
                Assert.Contains ("loop_button (ImageButton) image ic_repeat_track_light", phone.Screen);
                phone.Run ("wait 6");
                Assert.Contains ("track_name_text (TextView) \"First Light\"", phone.Screen);
                Assert.Contains ("play_button (ImageButton) image ic_media_pause", phone.Screen);
            }
        }

        [Fact]
        public void KeysNameTheirTypes ()
        {
            Assert.Equal (ObjectType.Artist, new ObjectKey ("r1").Type);
            Assert.Equal (ObjectType.Album, new ObjectKey ("a2").Type);
            Assert.Equal (ObjectType.Track, new ObjectKey ("t3").Type);
            Assert.Equal (ObjectType.Playlist, new ObjectKey ("p4").Type);
            Assert.Equal (ObjectType.User, new ObjectKey ("s5").Type);
            Assert.Equal (ObjectType.Unknown, new ObjectKey ("x6").Type);
            Assert.Equal (ObjectKey.Empty, new ObjectKey (""));
            Assert.Equal (ObjectType.Unknown, ObjectKey.Empty.Type);
        }

        [Fact]
        public void ListPagesAddRangesUntilTheTotal ()
        {
            var list = new ListModel<string> { TotalCount = 5 };
            var ranges = new List<string> ();
            list.RangeAdded += (start, count) => ranges.Add (start + "+" + count);
            list.AddRange (new [] { "a", "b" });
            Assert.True (list.HasMore);
            list.AddRange (new [] { "c", "d", "e" });
            Assert.False (list.HasMore);
            Assert.Equal (new [] { "0+2", "2+3" }, ranges);
            Assert.Equal ("d", list [3]);
        }

        [Fact]
        public void SettingsSurviveReopening ()
        {
            var path = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ("N") + ".db");
            try {
                var settings = new SqliteSettings (path, false);
                settings.Open ();
                settings.Set ("Email", "ana@example.com");
                settings.Set ("EnableAutoSyncing", AutoSyncSetting.Wifi);
                settings.Set ("AcceptedEula", true);
                settings.Set ("Token", new byte [] { 1, 2, 3 });
                var again = new SqliteSettings (path, true);
                again.Open ();
                Assert.Equal ("ana@example.com", again.Get<string> ("Email"));
                Assert.Equal (AutoSyncSetting.Wifi, again.Get<AutoSyncSetting> ("EnableAutoSyncing"));
                Assert.True (again.Get<bool> ("AcceptedEula"));
                Assert.Equal (new byte [] { 1, 2, 3 }, again.Get<byte []> ("Token"));
                Assert.Equal (7, again.Get ("Missing", 7));
            } finally {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools ();
                File.Delete (path);
            }
        }

        class Factory : MessageFactory
        {
            public Factory ()
            {
                MessageTypes.Register (this);
            }

            public Message Read (Message message)
            {
                return CreateMessage (message.Type, message.IntArg1, message.IntArg2, message.JsonString);
            }
        }

        [Fact]
        public void MessagesCrossTheBusWhole ()
        {
            var sent = new LoadSourceMessage { SourceKey = new ObjectKey ("a1"), TrackKeys = new [] { new ObjectKey ("t1"), new ObjectKey ("t2") }, StartIndex = 1, Shuffle = true };
            var read = Assert.IsType<LoadSourceMessage> (new Factory ().Read (sent));
            Assert.Equal (new ObjectKey ("a1"), read.SourceKey);
            Assert.Equal (new [] { new ObjectKey ("t1"), new ObjectKey ("t2") }, read.TrackKeys);
            Assert.Equal (1, read.StartIndex);
            Assert.True (read.Shuffle);
            Assert.Throws<ArgumentException> (() => new Factory ().Read (new UnknownMessage ()));
        }

        // A session of this process, as the player process has one, with its settings in a file.
        class TestSession : SessionImplementationBase
        {
            readonly SqliteSettings settings;

            public TestSession (string path)
            {
                settings = new SqliteSettings (path, false);
                settings.Open ();
            }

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
        public async Task ProxyServesAStreamAndARangeOfIt ()
        {
            using (var phone = new Phone (boot: false))
            using (var http = new HttpClient ()) {
                phone.Server.SetPaid ("ana@example.com", true);
                FileStore.SetStorageProvider (phone.DataRoot, new FileStorageProvider ());
                Session.Implementation = new TestSession (Path.Combine (phone.DataRoot, "settings.db"));
                var signed_in = new ManualResetEvent (false);
                Session.SignIn ("ana@example.com", "secret1", result => signed_in.Set ());
                Assert.True (signed_in.WaitOne (10000) && Session.IsAuthenticated);

                var proxy = AudioStreamHttpProxy.Instance;
                proxy.StreamManager = new AudioStreamManager ();
                proxy.Start ();
                try {
                    var stream = proxy.StreamManager.Load (new PlaybackKey (new ObjectKey ("t2"), 0), false, true);
                    var ready = new ManualResetEvent (false);
                    stream.Ready += s => ready.Set ();
                    Assert.True (stream.IsReady || ready.WaitOne (10000));
                    var uri = proxy.RegisterStream (stream, false);
                    var tone = SelbevioServer.Server.Tone (3);

                    Assert.Equal (tone, await http.GetByteArrayAsync (uri));

                    var request = new HttpRequestMessage (HttpMethod.Get, uri);
                    request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue (1000, null);
                    var response = await http.SendAsync (request);
                    Assert.Equal (HttpStatusCode.PartialContent, response.StatusCode);
                    Assert.Equal ("bytes 1000-" + (tone.Length - 1) + "/" + tone.Length, response.Content.Headers.ContentRange.ToString ());
                    Assert.Equal (tone [1000..], await response.Content.ReadAsByteArrayAsync ());

                    Assert.Equal (HttpStatusCode.NotFound, (await http.GetAsync (new Uri (uri, "t9.mp3"))).StatusCode);
                } finally {
                    proxy.Stop ();
                    Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools ();
                }
            }
        }

        class UnknownMessage : Message
        {
            public override int Type { get { return 99; } }
        }
    }
}
