using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;

namespace Selbevio.Activities
{
    [Activity (Name = "com.selbevio.android.ui.HomeActivity",
               Label = "Carrier Selbevio", Theme = "@style/Theme.SelbevioSplash.Oi",
               Icon = "@drawable/theme_oi_launcher_icon",
               ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize,
               WindowSoftInputMode = SoftInput.AdjustPan
              )]
    [IntentFilter( new [] {"android.intent.action.MAIN"}, Categories = new string [] {})]
    public class HomeRedirectActivity : BaseActivity
    {
        const string TAG = "HomeRedirectActivity";

        protected override void OnCreate (Android.OS.Bundle bundle)
        {
            base.OnCreate (bundle);

            // This activity should only be used if the home activity hasn't been converted
            // yet.  However, some installations are screwed up and expect this activity. So
            // redirect them to the new one and hope something someday clears it out
            // (or not).
            Hyena.Log.Warning (TAG, "Old home activity started. Redirecting to new main");
            // The launch intent is looked up at runtime, so the redirect follows whichever
            // activity is currently registered as the launcher.
            var intent = PackageManager.GetLaunchIntentForPackage (ApplicationInfo.PackageName);
            // ClearTop with SingleTop reuses an existing instance of the main activity instead of
            // stacking a second copy on top of it.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);

            // Finish right away so this activity never stays in the back stack.
            Finish ();
        }
    }
}
