// Stand-in for android.appwidget and RemoteViews: the device has one of each of the app's widgets on
// its home screen; a widget's views cross to the device as their layout and the actions set on them.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Appwidget
{
    public class AppWidgetProvider : BroadcastReceiver
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";

        /// <summary>
        /// Only the update action is handled, and it always passes the one fixed widget id.
        /// Android's provider also dispatches the deleted, enabled and disabled actions, and takes
        /// the ids from the intent's extras.
        /// </summary>
        public override void OnReceive (Context context, Intent intent)
        {
            if (intent.Action == ActionAppwidgetUpdate)
                OnUpdate (context, AppWidgetManager.GetInstance (context), new [] { AppWidgetManager.PlacedWidgetId });
        }

        public virtual void OnUpdate (Context context, AppWidgetManager appWidgetManager, int [] appWidgetIds)
        {
        }
    }

    public class AppWidgetManager : Java.Lang.Object
    {
        internal const int PlacedWidgetId = 1;

        public static AppWidgetManager GetInstance (Context context)
        {
            return new AppWidgetManager ();
        }

        public int [] GetAppWidgetIds (ComponentName provider)
        {
            return new [] { PlacedWidgetId };
        }

        /// <summary>
        /// The ids are ignored: each update replaces the single widget's views on the device.
        /// </summary>
        public void UpdateAppWidget (int [] appWidgetIds, Android.Widget.RemoteViews views)
        {
            Kernel.SetDeviceData ("widget", views.Pack ());
        }
    }
}

namespace Android.Widget
{
    public class RemoteViews : Java.Lang.Object
    {
        readonly int layout;
        readonly List<object []> actions = new List<object []> ();

        public RemoteViews (string packageName, int layoutId)
        {
            layout = layoutId;
        }

        public void SetTextViewText (int viewId, string text) { actions.Add (new object [] { "text", viewId, text }); }
        public void SetViewVisibility (int viewId, int visibility) { actions.Add (new object [] { "visibility", viewId, visibility }); }
        public void SetImageViewResource (int viewId, int srcId) { actions.Add (new object [] { "image", viewId, srcId }); }
        /// <summary>
        /// The bitmap is dropped, so the device shows a blank bitmap.
        /// </summary>
        public void SetImageViewBitmap (int viewId, Bitmap bitmap) { actions.Add (new object [] { "bitmap", viewId, null }); }
        /// <summary>
        /// Stores a percentage and ignores indeterminate, so max 200 and progress 50 apply as 25.
        /// </summary>
        public void SetProgressBar (int viewId, int max, int progress, bool indeterminate) { actions.Add (new object [] { "progress", viewId, progress * 100 / System.Math.Max (1, max) }); }
        public void SetOnClickPendingIntent (int viewId, PendingIntent pendingIntent) { actions.Add (new object [] { "click", viewId, pendingIntent.Pack () }); }

        internal object [] Pack ()
        {
            return new object [] { layout, actions.ToArray () };
        }

        // Builds the views in the device's process: the layout, with the actions applied; taps send
        // their pending intents.
        internal static Android.Views.View Apply (Context context, object [] packed)
        {
            var root = Android.Views.LayoutInflater.From (context).Inflate ((int) packed [0], null);
            foreach (object [] action in (object []) packed [1]) {
                var view = root.FindViewById ((int) action [1]);
                if (view == null)
                    continue;
                switch ((string) action [0]) {
                case "text": ((TextView) view).Text = (string) action [2]; break;
                case "visibility": view.Visibility = (Android.Views.ViewStates) (int) action [2]; break;
                case "image": ((ImageView) view).SetImageResource ((int) action [2]); break;
                case "bitmap": ((ImageView) view).SetImageBitmap (new Bitmap ()); break;
                case "progress": ((ProgressBar) view).Progress = (int) action [2]; break;
                case "click":
                    var intent = (object []) action [2];
                    view.Click += delegate { PendingIntent.Send (intent); };
                    break;
                }
            }
            return root;
        }
    }
}
