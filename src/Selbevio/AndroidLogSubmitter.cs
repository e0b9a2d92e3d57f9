/*
 * Supplies the Android-specific parts of a diagnostic report built by LogSubmitterBase: a header
 * with user, device, app, memory and running-process details, the current Wi-Fi and cellular data
 * state, and the tail of a logcat dump. Each override appends to the shared StringBuilder and ends
 * with a blank line, so the sections stay separated. A nested Java-side handler passes uncaught
 * Java throwables to SubmitCrashLog on this submitter. Nothing in this class installs that handler
 * on a thread; code holding the submitter must do so.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Android.App;
using Android.OS;
using Android.Net.Wifi;
using Android.Telephony;
using Android.Content;

using Selbevio.Util;

namespace Selbevio
{
	internal class AndroidLogSubmitter : LogSubmitterBase
	{
		/// <summary>
		/// Created once in the constructor and bound to this submitter, so crash reports from Java
		/// go through the same report pipeline.
		/// </summary>
		public readonly DalvikUncaughtExceptionHandler JavaUncaughtExceptionHandler;

		/// <summary>
		/// Upper bound on logcat lines copied into the report; AppendLog drops older lines beyond
		/// it.
		/// </summary>
		const int max_log_lines = 256;
		/// <summary>
		/// With -d, logcat dumps the current buffer and exits rather than streaming, so the read
		/// loop ends. With -s, only the listed tags are shown: AndroidRuntime at error level, the
		/// others at every level.
		/// </summary>
		static string [] logcat_command_line = new string [] {
			"logcat", "-d", "-s", "AndroidRuntime:E System.err:* SELBEVIO:* MediaPlayer:*"
		};

		public AndroidLogSubmitter ()
		{
			JavaUncaughtExceptionHandler = new DalvikUncaughtExceptionHandler (this);
		}

		protected override string AppName {
			get {
				return "android";
			}
		}

		protected override void AppendHeader (StringBuilder sb)
		{
			sb.AppendLine ("User id   : " + SafeProperty (() => Session.CurrentUser.ObjectKey));
			sb.AppendLine ("User email: " + SafeProperty (() => Session.Email));
			sb.AppendLine ();

			sb.AppendLine ("Manufacturer     : " + SafeProperty (() => Build.Manufacturer));
			sb.AppendLine ("Model            : " + SafeProperty (() => Build.Model));
			sb.AppendLine ("Product          : " + SafeProperty (() => Build.Product));
			sb.AppendLine ("Device           : " + SafeProperty (() => Build.Device));
			sb.AppendLine ("Display          : " + SafeProperty (() => Build.Display));
			sb.AppendLine ("Android Version  : " + SafeProperty (() => Build.VERSION.Release));
			sb.AppendLine ("User Agent       : " + SafeProperty (() => Session.Settings.Get<string> ("background.useragent")));
			sb.AppendLine ();

			sb.AppendLine ("Time              : " + SafeProperty (() => DateTime.UtcNow.ToString ()));
			sb.AppendLine ("Astromech Version : " + SafeProperty (() => Application.Instance.AppVersion));
			sb.AppendLine ("Astromech Package : " + SafeProperty (() => Application.Instance.PackageName));
			sb.AppendLine ("Background Process: " + SafeProperty (() => Session.IsInBackgroundProcess.ToString ()));
			sb.AppendLine ();

			// If the current process is not an AndroidApplicationProcess, the cast gives null, and
			// reading MemoryInfo then throws inside the try below, which records the exception
			// instead of the memory block.
			var android_app_process = ApplicationProcess.Current as AndroidApplicationProcess;
			ActivityManager.MemoryInfo memory_info = null;

			try {
				memory_info = android_app_process.MemoryInfo;
			} catch (Exception e) {
				sb.AppendLine ("Memory Info Not Available: " + e.ToString ());
			}

			// The memory block is written only when MemoryInfo was obtained; MemoryClass is read
			// from the process object and reported in MB.
			if (memory_info != null) {
				sb.AppendLine ("Memory Class      : " + SafeProperty (() => android_app_process.MemoryClass.ToString ()) + "MB");
				sb.AppendLine ("Available Memory  : " + SafeProperty (() => memory_info.AvailMem.ToString ()));
				sb.AppendLine ("Is Low Memory     : " + SafeProperty (() => memory_info.LowMemory.ToString ()));
				sb.AppendLine ("Low Mem Threshold : " + SafeProperty (() => memory_info.Threshold.ToString ()));
				sb.AppendLine ();
			}

			sb.AppendLine ("Java Total Memory : " + SafeProperty (() => Java.Lang.Runtime.GetRuntime ().TotalMemory ().ToString ()));
			sb.AppendLine ("Java Max Memory   : " + SafeProperty (() => Java.Lang.Runtime.GetRuntime ().MaxMemory ().ToString ()));
			sb.AppendLine ("Mono Allocd Memory: " + SafeProperty (() => GC.GetTotalMemory (false).ToString ()));
			sb.AppendLine ();

			// The cast guards the process list: if the service lookup does not return an
			// ActivityManager, the whole Processes block is skipped.
			var activity_manager = Application.Instance.GetSystemService ("activity") as ActivityManager;
			if (activity_manager != null) {
				sb.AppendLine ("Processes:");
				foreach (var process_info in activity_manager.RunningAppProcesses) {
					sb.AppendFormat ("  {0} ({1})", process_info.ProcessName, process_info.Importance);
					sb.AppendLine ();
				}
				sb.AppendLine ();
			}
		}

		protected override void AppendNetworking (StringBuilder sb)
		{
			sb.AppendLine ("Connection Status:");
			// A single try covers every service lookup. If the Wi-Fi service lookup gives null,
			// reading ConnectionInfo throws, and only the exception message is written in place of
			// both status lines.
			try {
				Application app = Application.Instance;
				WifiManager wifiManager = app.GetSystemService("wifi") as WifiManager;
				WifiInfo wifiInfo = wifiManager.ConnectionInfo;
				TelephonyManager telephonyManager = app.GetSystemService("phone") as TelephonyManager;
				if( wifiInfo != null) {
                	sb.AppendLine("Wireless Network  : " + wifiInfo.SupplicantState);
				} else {
					sb.AppendLine("Wireless Network  : Unknown");
				}
				if( telephonyManager != null) {
                	sb.AppendLine("Cellular Network: " + telephonyManager.DataState);
				} else {
					sb.AppendLine("Cellular Network: Unknown");
				}
			} catch (Exception e) {
				sb.AppendLine ("Exception getting Networking: " + e.Message);
			} finally {
				sb.AppendLine ();
			}
		}

		protected override void AppendLog (StringBuilder sb)
		{
			sb.AppendLine ("Android Log:");
			try {
				// Runs logcat as a child process through the Java runtime and reads its standard
				// output to the end; both the process and the reader are disposed afterward.
				using (var process = Java.Lang.Runtime.GetRuntime ().Exec (logcat_command_line)) {
					using (var reader = new StreamReader (process.InputStream)) {
						// The dump is oldest first: the last lines are the ones around the report.
						var lines = new Queue<string> ();
						string line;
						while ((line = reader.ReadLine ()) != null) {
							lines.Enqueue (line);
							// The queue is a sliding window. If 300 lines are read, the first 44
							// are dequeued as the loop goes, and the last 256 are written in their
							// original order.
							if (lines.Count > max_log_lines)
								lines.Dequeue ();
						}
						foreach (var kept in lines)
							sb.AppendLine (kept);
					}
				}
			} catch (Exception e) {
				// A failure to start logcat or to read its output becomes a single line; finally
				// still adds the section separator.
				sb.AppendLine ("Exception: " + e.Message);
			} finally {
				sb.AppendLine ();
			}
		}

		/// <summary>
		/// Inherits Java.Lang.Object so the Android runtime can hold it as a Java
		/// IUncaughtExceptionHandler.
		/// </summary>
		public class DalvikUncaughtExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
		{
			AndroidLogSubmitter log_submitter;

			public DalvikUncaughtExceptionHandler (AndroidLogSubmitter logSubmitter)
			{
				log_submitter = logSubmitter;
			}

			void Java.Lang.Thread.IUncaughtExceptionHandler.UncaughtException (Java.Lang.Thread thread, Java.Lang.Throwable ex)
			{
				// Only the throwable's message and stack trace are forwarded; the thread argument
				// is not used.
				log_submitter.SubmitCrashLog (ex.Message, ex.StackTrace);
			}
		}
	}
}
