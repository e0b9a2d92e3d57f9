/*
 * Xunit tests that start a Phone, drive it through Boot, SignIn, Restart or scripted Run steps,
 * and check the text of its Screen. Each test disposes its Phone when its using block ends.
 */
using Xunit;

namespace Selbevio.Tests
{
    public class StartTests
    {
        [Fact]
        public void SignedOutStartShowsTheIntro ()
        {
            // Boot is deferred so the override folder exists before the first start.
            using (var phone = new Phone (boot: false)) {
                // A start removes the files' override folder, with what it holds.
                var over = System.IO.Path.Combine (phone.DataRoot, "data", "com.selbevio.android", "files", ".__override__");
                System.IO.Directory.CreateDirectory (over);
                // The empty file makes the folder non-empty, so the test also shows that its
                // contents are removed.
                System.IO.File.WriteAllText (System.IO.Path.Combine (over, "Selbevio.dll"), "");
                phone.Boot ();
                Assert.False (System.IO.Directory.Exists (over));
                Assert.Contains ("activity IntroActivity", phone.Screen);
                Assert.Contains ("sign_in_button (Button) \"Sign In\"", phone.Screen);
                Assert.Contains ("try_selbevio_button (Button) \"Try Selbevio for Free\"", phone.Screen);
            }
        }

        [Fact]
        public void SignedInStartShowsTheSpringboardAgain ()
        {
            using (var phone = new Phone ()) {
                phone.SignIn ();
                // The signed-in state must survive the restart and skip the intro.
                phone.Restart ();
                Assert.Contains ("activity SpringboardActivity", phone.Screen);
            }
        }

        [Fact]
        public void SignInWithoutTheServiceSaysSo ()
        {
            using (var phone = new Phone ()) {
                // With the server disposed, the sign-in request gets no answer.
                phone.Server.Dispose ();
                phone.Run ("tap sign_in_button", "type signin_email ana@example.com", "type signin_password secret1", "tap signin_button");
                // The failure message is awaited, then the user must still be on the sign-in
                // screen.
                phone.WaitFor ("Selbevio is not accessible at this time");
                Assert.Contains ("activity SignInActivity", phone.Screen);
            }
        }
    }
}
