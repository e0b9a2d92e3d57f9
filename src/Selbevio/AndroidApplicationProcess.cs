/*
 * Works out which of the app's two processes is running and reports memory figures for it. The
 * constructor asks the ActivityManager for the running processes and marks this one as the player
 * service when an entry matches both the current pid and the package name with a ":remote" suffix.
 * It then logs the process name together with the current memory limit.
 */
using System;
using System.IO;
using System.Linq;

using Android.OS;
using Android.App;

namespace Selbevio
{
	internal class AndroidApplicationProcess : ApplicationProcess
	{
		private const string TAG = "AndroidApplicationProcess";
		
		public bool IsPlayerService { get; private set; }
		
		private string process_name;
		
		private ActivityManager activity_manager;

		public AndroidApplicationProcess (Application application)
		{
			activity_manager = (ActivityManager) application.GetSystemService (global::Android.App.Application.ActivityService);

			string player_process_name = application.PackageName + ":remote";
			int current_process_id = Process.MyPid ();

			IsPlayerService = activity_manager.RunningAppProcesses.Any (pi => pi.Pid == current_process_id && pi.ProcessName == player_process_name);

			process_name = IsPlayerService ? "PlayerService" : "Foreground";
			
			Hyena.Log.Info (TAG,
	            "{0} started; MemoryUsageLimit = {1} MB; MemoryClass = {2} MB",
	            ProcessName, MemoryUsageLimit / 1024 / 1024, activity_manager.MemoryClass);
		}
		
		public override string ProcessName {
		    get { return process_name; }
		}
		
		/// <summary>
		/// Half of the smaller of two values: the device's currently free memory and the app's
		/// per-process memory class. For example, 900 MB free and a class of 192 MB give 192 MB / 2
		/// = 96 MB.
		/// </summary>
		public override long MemoryUsageLimit {
		    get {
		        var memory = new ActivityManager.MemoryInfo ();
		        activity_manager.GetMemoryInfo (memory);
		        long deviceAvailable = memory.AvailMem;
		        
		        int appMemoryClass = activity_manager.MemoryClass * 1024 * 1024;
		        
		        return Math.Min (deviceAvailable, appMemoryClass) / 2;
		    }
		}

		public override long CurrentMemoryUsage {
		    get { return 0; }
		}
		
		public override long DeviceTotalMemory {
		    get { return 0; }
		}
		
		protected override Stream OpenLogStream ()
		{
			return null;
		}
		
		public ActivityManager.MemoryInfo MemoryInfo {
		    get {
		        var memory = new ActivityManager.MemoryInfo ();
		        activity_manager.GetMemoryInfo (memory);
		        return memory;
		    }
		}
		
        public int MemoryClass {
        	get { return activity_manager.MemoryClass; }
        }
	}
}
