/*
 * Application object that sets up shared services in each of the app's processes at start-up.
 * OnCreate routes logging to the Android log, narrows the file creation mask, removes an override
 * directory, installs crash handlers, creates the process record, binds the main thread and points
 * file storage at external storage. It then branches on IsPlayerService. The foreground process
 * gets the update monitor, navigation, dialogs, the player frontend, subscriptions, a
 * deauthentication receiver and the master service. The player service process gets the player
 * backend and the power monitor.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.App;
using Android.Util;
using Java.Lang;

using Hyena;
using Selbevio.Local;
using Selbevio.Util;
using Selbevio.Modules;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.Net;
using Selbevio.Player;
using Selbevio.MobileCarrier;
using Selbevio.MobileCarrier.Subscription;

namespace Selbevio
{
	[global::Android.App.Application (
        HardwareAccelerated = true,
        Theme = "@style/Theme.BaseTheme",
        Label = "Zentel Selbevio",
		Icon="@drawable/theme_oi_launcher_icon")]
	[MetaData ("android.app.default_searchable", Value = "selbevio.activities.SearchResultsActivity")]
	internal class Application : global::Android.App.Application
	{
	    private const string TAG = "Application";

        private bool in_foreground = false;
        private string app_version;
		private BroadcastReceiver deauth_receiver;
		private Activity foreground_activity;
		
	    /// <summary>
	    /// Native libc umask. It returns the mask that was in effect before the call.
	    /// </summary>
	    [DllImport("libc", CallingConvention = CallingConvention.Cdecl)]
        private static extern int umask (int cmask);
		
		public static Application Instance { get; private set; }
		
		/// <summary>
		/// Read from the package manager on first use and cached for the life of the object.
		/// </summary>
		public string AppVersion { get {
            if (app_version == null) {
                app_version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            }
            return app_version;
        } }
		
        public Activity ForegroundActivity {
			get { return foreground_activity; }
			// Keeps the dialog manager's current activity in step. In a process with no dialog
			// manager registered, such as the player service, only the field is set.
			set {
				foreground_activity = value;
				if (ImplementationContainer<DialogManagerImplementationBase>.Implementation != null) {
					(ImplementationContainer<DialogManagerImplementationBase>.Implementation as AndroidDialogManager).CurrentActivity = value;
				}
			}
		}
		
		public bool IsPlayerService { get { return (ApplicationProcess.Current as AndroidApplicationProcess).IsPlayerService; } }
		
		public AndroidFileStorageProvider StorageProvider { get; private set; }
		
		public Application (IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}
		
		/// <summary>
		/// Maps each log priority to the nearest Android priority. Critical and Fatal both become
		/// Assert, and Fatal also submits the entry through the log submitter. Every entry is
		/// written under one Android tag with the entry's own tag as a prefix; for example, tag
		/// Application and message OnCreate give "Application: OnCreate".
		/// </summary>
		private void AndroidLogging (LogEntry entry)
		{
			global::Android.Util.LogPriority priority;
			switch (entry.Priority) {
			case Hyena.LogPriority.Verbose:
				priority = global::Android.Util.LogPriority.Verbose;
				break;
			case Hyena.LogPriority.Debug:
				priority = global::Android.Util.LogPriority.Debug;
				break;
			case Hyena.LogPriority.Info:
				priority = global::Android.Util.LogPriority.Info;
				break;
			case Hyena.LogPriority.Warning:
				priority = global::Android.Util.LogPriority.Warn;
				break;
			case Hyena.LogPriority.Error:
				priority = global::Android.Util.LogPriority.Error;
				break;
			case Hyena.LogPriority.Critical:
				priority = global::Android.Util.LogPriority.Assert;
				break;
			case Hyena.LogPriority.Fatal:
				priority = global::Android.Util.LogPriority.Assert;
                LogSubmitter.SubmitWtfLog (entry.MessageSubject, entry.FormattedMessage, null);
				break;
			default:
				priority = global::Android.Util.LogPriority.Info;
				break;
			}

			global::Android.Util.Log.WriteLine(priority, "SELBEVIO", string.Format("{0}: {1}",entry.Tag, entry.FormattedMessage));
		}
		
		public override void OnCreate ()
		{
			base.OnCreate ();

			//attach Xamarin logging to Android logging method
			Hyena.Log.Handler = AndroidLogging;
            Hyena.Log.Info (TAG, "OnCreate");

			//Set our umask to be more secure
			try {
				// This is octal 026: (0<<6)+(2<<3)+(6<<0) = 0+16+6 = 22. New files then get 0666 &
				// ~026 = 0640 (owner read-write, group read only), and new directories get 0777 &
				// ~026 = 0751.
				var mask = (0 << 6) + (2 << 3) + (6 << 0);
				var old_mask = umask (mask);
				if (old_mask != mask) {
					Hyena.Log.Info (TAG, "Changed umask from {0} to {1}", old_mask, mask);
				}

			} catch (System.Exception e) {
				Hyena.Log.Info (TAG, e, "Failed to set umask");
			}

			// Delete .__override__ inside the app's files dir so the installed package is used
			try {
				string rootPath = global::Android.App.Application.Context.FilesDir.ToString();
				string overrideDir = System.IO.Path.Combine(rootPath, ".__override__");
				if (System.IO.Directory.Exists(overrideDir)) {
					System.IO.Directory.Delete(overrideDir, true);
				}
			} catch (System.Exception e) {
				Hyena.Log.Info (TAG, e, "Failed to delete .__override__");
			}

			Instance = this;

			//Error Hooks...
			var log_submitter = new AndroidLogSubmitter();
			// Crash handlers for both the Java runtime and the managed domain are hooked before
			// the rest of start-up runs.
			Java.Lang.Thread.DefaultUncaughtExceptionHandler = log_submitter.JavaUncaughtExceptionHandler;
			AppDomain.CurrentDomain.UnhandledException += log_submitter.UnhandledException;

			ImplementationContainer<LogSubmitterBase>.Implementation = log_submitter;

			// Built before the first IsPlayerService check below, which reads
			// ApplicationProcess.Current as this type.
			new AndroidApplicationProcess (this);
			
			System.Threading.Thread.CurrentThread.Name = "MainThread";
			ThreadAssist.InitializeMainThread ();
			
			// The Handler is created here on the main thread, so work posted through
			// ProxyToMainHandler runs on that thread's looper.
			var handler = new Handler ();
			ThreadAssist.ProxyToMainHandler = (x) => handler.Post (x);
			
			// The storage root is the app-specific directory on external storage:
			// <external>/Android/data/<package>/files.
			var data_path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            data_path = System.IO.Path.Combine (data_path, "Android", "data", ApplicationInfo.PackageName, "files");
			
			StorageProvider = new AndroidFileStorageProvider (this, data_path);
			FileStore.SetStorageProvider (data_path, StorageProvider);

			if (!IsPlayerService) {
				// Initialize the UpdateMonitor, we don't want this running in the PlayerService
				AndroidUpdateMonitor.Initialize (this);
			}
			
			var catalog = new global::Vernacular.AndroidCatalog (Resources, typeof (global::Selbevio.Resource.String));
			catalog.MessageFilter = Partner.GetBrandedString;
			Vernacular.Catalog.Implementation = catalog;
			
			Selbevio.Session.Implementation = new AndroidSession (this);
			ImplementationContainer<MobileCarrierHelperBase>.Implementation = new AndroidMobileCarrierHelper (this);
			
			if (!IsPlayerService) {
				ImplementationContainer<NavigationManagerImplementationBase>.Implementation = new AndroidNavigationManager (this);
				ImplementationContainer<DialogManagerImplementationBase>.Implementation = new AndroidDialogManager ();
				ImplementationContainer<ISelbevioPlayerFrontend>.Implementation = new AndroidPlayerFrontend (this);
				ImplementationContainer<ISubscriptionHelper>.Implementation = new AndroidSubscriptionHelper(this);

				AndroidSubscriptionMonitor.Instance.Context = this;

				deauth_receiver = new DeauthenticationReceiver ();
				RegisterReceiver (deauth_receiver, new IntentFilter(global::Selbevio.Net.AndroidSession.ActionPartialDeauth));
				
				StartService (new Intent (this, typeof (global::Selbevio.Services.SelbevioMasterService)));
				
			} else {
				// The player service process gets the backend, built with the component name of
				// RemoteControlReceiver, and the battery monitor instead of any UI services.
				ImplementationContainer<SelbevioPlayerBackend>.Implementation = new AndroidPlayerBackend (
						this, new ComponentName (this, Java.Lang.Class.FromType (typeof (global::Selbevio.Player.RemoteControlReceiver))));
				ImplementationContainer<PowerImplementationBase>.Implementation = new AndroidPower (this);
			}
		}
		
		public override void OnTerminate ()
		{
			Hyena.Log.Info (TAG, "OnTerminate");
			Shutdown ();

			base.OnTerminate ();
		}
		
		/// <summary>
		/// Repeated calls with the same value do nothing. A change is passed to the master service
		/// only if its instance exists at that moment, so a change made before the service starts
		/// is not replayed.
		/// </summary>
		public void SetForeground (bool foreground)
		{
			if (in_foreground == foreground) {
				return;
			}
			
			in_foreground = foreground;
			
			var master_service = Selbevio.Services.SelbevioMasterService.Instance;
			if (master_service != null) {
				master_service.OnForegroundStateChanged (foreground);
			}
		}
		
		private class DeauthenticationReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{	
		        // Sends the user to the sign-in view with a flag asking it to show the
		        // playing-elsewhere message.
		        var navigation_strings = new System.Collections.Generic.Dictionary<string, string> { { "showPlayingElsewhereMsg", "true" } };
                NavigationManager.Navigate (typeof (Selbevio.UI.Views.ISignInView), navigation_strings);
			}
		}
		
		public void Shutdown ()
		{
			// The receiver and the master service are only set up in the foreground process, so
			// the player service process skips this.
			if (!IsPlayerService) {
				if (deauth_receiver != null) {
					UnregisterReceiver (deauth_receiver);
				}
				
				StopService (new Intent (this, typeof (global::Selbevio.Services.SelbevioMasterService)));
			}
			Instance = null;
		}
	}
}
