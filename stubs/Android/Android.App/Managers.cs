// Stand-in for android.app's activity and search managers.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; internal set; }
            public bool LowMemory { get { return false; } }
            public long Threshold { get { return 16 * 1024 * 1024; } }
        }

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public int Pid { get; internal set; }
            public string ProcessName { get; internal set; }
            public int Importance { get { return 100; } }
        }

        /// <summary>
        /// Fixed in this stub, as are LowMemory, Threshold and each process's Importance; Android
        /// reports them from the device.
        /// </summary>
        public int MemoryClass { get { return 64; } }

        public void GetMemoryInfo (MemoryInfo outInfo)
        {
            outInfo.AvailMem = System.GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes;
        }

        public IList<RunningAppProcessInfo> RunningAppProcesses {
            get {
                return Kernel.Processes.Select (p => new RunningAppProcessInfo { ProcessName = p.Item1, Pid = p.Item2 }).ToList ();
            }
        }
    }

    public class SearchableInfo : Java.Lang.Object
    {
    }

    public class SearchManager : Java.Lang.Object
    {
        public const string Query = "query";
        public const string ExtraDataKey = "intent_extra_data_key";
        public const string SuggestColumnText1 = "suggest_text_1";
        public const string SuggestColumnIntentExtraData = "suggest_intent_extra_data";
        public const string SuggestMimeType = "vnd.android.cursor.dir/vnd.android.search.suggest";

        public SearchableInfo GetSearchableInfo (ComponentName componentName)
        {
            // Never null in this stub; Android gives null for an activity with no searchable
            // configuration.
            return new SearchableInfo ();
        }
    }
}

namespace Android.Widget
{
    public class SearchView : LinearLayout
    {
        public SearchView (Android.Content.Context context) : base (context) { }

        public void SetSearchableInfo (Android.App.SearchableInfo searchable)
        {
        }
    }
}
