/*
 * Shows the offline sync coordinator's progress in an ongoing status-bar notification and keeps
 * the CPU and wifi awake while sync is running or paused. The constructor creates
 * non-reference-counted wake and wifi locks and subscribes to three coordinator events. OnDestroy
 * unsubscribes from them, cancels the notification and releases any lock still held. On each state
 * change or controller update, the notification and the locks follow the coordinator's State.
 * Paused or Syncing shows the notification and acquires both locks. Idle, Offline or Off cancels
 * the notification at once but schedules the lock release for five minutes later. Progress-only
 * refreshes are throttled to one every three seconds unless forced.
 */
using System;
using System.ComponentModel;
using VC = Vernacular;
using Hyena;

using Selbevio.Activities;
using Selbevio.Data;
using Selbevio.Local;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.UI;
using Selbevio.UI.Android;
using UI = Selbevio.UI;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Wifi;
using Android.OS;
using Android.Widget;

namespace Selbevio.Services
{
  internal class SyncService : ISelbevioPluginService
  {
    private const string TAG = "SyncService";
    /// <summary>
    /// A fixed id, so each Notify replaces the same notification and Cancel removes it.
    /// </summary>
    private const int NOTIFICATION_ID = 100;

    private SelbevioMasterService context;
    private NotificationManager notification_manager;
    private Notification progress_notification;

    private OfflineSyncCoordinator sync_coordinator;

    /// <summary>
    /// MinValue makes the first unforced refresh pass the throttle.
    /// </summary>
    private DateTime ui_last_updated = DateTime.MinValue;
    /// <summary>
    /// The minimum gap between unforced notification refreshes.
    /// </summary>
    private readonly TimeSpan UI_UPDATE_THRESHOLD = TimeSpan.FromSeconds(3.0);

    private PowerManager.WakeLock wake_lock;
    private WifiManager.WifiLock wifi_lock;
    /// <summary>
    /// How long the locks stay held after sync stops before UpdateLocks checks again and releases
    /// them.
    /// </summary>
    private readonly TimeSpan LOCK_UPDATE_DELAY = TimeSpan.FromMinutes(5.0);

    public SyncService(SelbevioMasterService service)
    {
      context = service;

      var pm = context.GetSystemService(Context.PowerService) as PowerManager;
      wake_lock = pm.NewWakeLock (WakeLockFlags.Partial, "SyncService-wake");
      // Non-reference-counted, so the repeated Acquire calls made on every update are undone by a
      // single Release.
      wake_lock.SetReferenceCounted (false);

      var wifi = context.GetSystemService(Context.WifiService) as WifiManager;
      wifi_lock = wifi.CreateWifiLock ("SyncService-wifi");
      wifi_lock.SetReferenceCounted (false);

      notification_manager = context.GetSystemService(Context.NotificationService) as NotificationManager;

      sync_coordinator = Session.OfflineStore.SyncCoordinator;
      sync_coordinator.PropertyChanged += OnSyncCoordinatorPropertyChanged;
      sync_coordinator.SyncStateChanged += OnSyncCoordinatorStateChanged;
      sync_coordinator.Controller.Updated += OnSyncControllerUpdated;
    }

    public void OnDestroy()
    {
      sync_coordinator.PropertyChanged -= OnSyncCoordinatorPropertyChanged;
      sync_coordinator.SyncStateChanged -= OnSyncCoordinatorStateChanged;
      sync_coordinator.Controller.Updated -= OnSyncControllerUpdated;

      CancelSyncNotification ();

      // Each lock is released only if it is still held.
      if (wifi_lock.IsHeld) {
        Log.Info (TAG, "Releasing wifi lock");
        wifi_lock.Release ();
      }

      if (wake_lock.IsHeld) {
        Log.Info (TAG, "Releasing wake lock");
        wake_lock.Release ();
      }
    }

    private void OnSyncCoordinatorPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      switch (args.PropertyName)
      {
        // Progress 100 removes the notification. Other values make an unforced progress-only
        // refresh, so changes inside the three-second window are dropped. Example: 40 is shown at
        // t=0, 45 at t=1s is skipped, and 50 at t=3.5s is shown.
        case "Progress":
          if (sync_coordinator.Progress == 100)
          {
            CancelSyncNotification();
          }
          else
          {
            ShowSyncNotification(true, false);
          }
          break;

        case "CurrentSource":
          // A source change forces a refresh of the text only. A null source leaves the
          // notification as it is.
          if (null != sync_coordinator.CurrentSource)
          {
            ShowSyncNotification(false, true, true);
          }
          break;
      }
    }

    /// <summary>
    /// This handler and OnSyncControllerUpdated both read the state from the coordinator, so both
    /// refresh the same way.
    /// </summary>
    private void OnSyncCoordinatorStateChanged(OfflineSyncCoordinator.SyncState oldstate, OfflineSyncCoordinator.SyncState newstate)
    {
      UpdateSyncNotification();
      UpdateLocks ();
    }

    private void OnSyncControllerUpdated()
    {
      UpdateSyncNotification();
      UpdateLocks ();
    }

    private void UpdateLocks (bool unlockImmediately = false)
    {
      var state = sync_coordinator.State;
      switch (state) {
        case OfflineSyncCoordinator.SyncState.Paused:
        case OfflineSyncCoordinator.SyncState.Syncing:
          Log.Info (TAG, "Grabbing wake and wifi locks");
          wake_lock.Acquire ();
          wifi_lock.Acquire ();
          break;

        case OfflineSyncCoordinator.SyncState.Idle:
        case OfflineSyncCoordinator.SyncState.Offline:
        case OfflineSyncCoordinator.SyncState.Off:
          // The deferred path calls this method again with true after LOCK_UPDATE_DELAY and
          // re-reads State at that point. If sync resumed meanwhile, the Paused/Syncing branch
          // runs and the locks stay held. Example: sync goes idle at t=0, the release check runs
          // at t=5min, and the locks are released only if the state is still a stopped one.
          if (unlockImmediately) {
            if (wifi_lock.IsHeld) {
              Log.Info (TAG, "Releasing wifi lock");
              wifi_lock.Release ();
            }
            if (wake_lock.IsHeld) {
              Log.Info (TAG, "Releasing wake lock");
              wake_lock.Release ();
            }
          } else {
            Log.Info (TAG, "Deferring lock update");
            Future.ScheduleOnce (LOCK_UPDATE_DELAY, () => { UpdateLocks (unlockImmediately: true); }, ThreadAssist.ProxyToMain);
          }
          break;

        default:
          Log.Warning(TAG, "Unknown sync state {0}", state);
          break;
      }
    }

    private void UpdateSyncNotification()
    {
      var state = sync_coordinator.State;

      switch (state)
      {
        case OfflineSyncCoordinator.SyncState.Idle:
        case OfflineSyncCoordinator.SyncState.Offline:
        case OfflineSyncCoordinator.SyncState.Off:
          CancelSyncNotification();
          break;

        case OfflineSyncCoordinator.SyncState.Paused:
        case OfflineSyncCoordinator.SyncState.Syncing:
          // Forced, so every state change into Paused or Syncing refreshes both progress and
          // source text.
          ShowSyncNotification(true, true, true);
          break;

        default:
          Log.Warning(TAG, "Unknown sync state {0}", state);
          break;
      }
    }

    private void ShowSyncNotification(bool updateProgress, bool updateSource, bool force = false)
    {
      if (!force && (DateTime.Now - ui_last_updated < UI_UPDATE_THRESHOLD))
      {
        return;
      }

      // progress_notification is null after every cancel, so the first show after a cancel
      // rebuilds it with progress 0.
      if (null == progress_notification)
      {
        InitializeProgressNotification();
      }

      if (updateProgress)
      {
        // Max 100, not indeterminate, so Progress is treated as a percentage.
        progress_notification.ContentView.SetProgressBar(Resource.Id.progress_progress, 100, sync_coordinator.Progress, false);
      }

      // Without a current source, the text keeps whatever it showed before.
      if (updateSource && null != sync_coordinator.CurrentSource)
      {
        String txt = VC.Catalog.Format (VC.Catalog.GetString("Syncing {0}", "{0} is the name of a source (album, song, playlist, etc.)"), sync_coordinator.CurrentSource.Name);
        progress_notification.ContentView.SetTextViewText(Resource.Id.progress_text, txt);
      }

      // A failed Notify is only logged. The timestamp below is still updated, so the throttle
      // still applies.
      try {
        notification_manager.Notify(NOTIFICATION_ID, progress_notification);
      } catch (Exception e) {
        Log.Error(TAG, e, "Exception when updating notification!");
      }

      ui_last_updated = DateTime.Now;
    }

    private void CancelSyncNotification()
    {
      notification_manager.Cancel(NOTIFICATION_ID);
      // Dropping the reference makes the next show build a fresh notification.
      progress_notification = null;
    }

    private void InitializeProgressNotification()
    {
      progress_notification = new Notification(Resource.Drawable.notification_sync_icon, VC.Catalog.GetString ("[product_name] is syncing your music", null));
      // Ongoing keeps it from being swiped away, and OnlyAlertOnce stops the repeated Notify calls
      // under the same id from alerting again.
      progress_notification.Flags = NotificationFlags.OngoingEvent | NotificationFlags.OnlyAlertOnce;
      progress_notification.ContentView = new RemoteViews(context.PackageName, Resource.Layout.notification_sync_progress);
      progress_notification.ContentView.SetImageViewResource(Resource.Id.progress_image, Resource.Drawable.notification_intro_artwork_image);
      // Tapping the notification opens SyncManagerActivity.
      progress_notification.ContentIntent = PendingIntent.GetActivity (context, 0, new Intent(context, typeof(SyncManagerActivity)), 0);
      progress_notification.ContentView.SetProgressBar(Resource.Id.progress_progress, 100, 0, false);
    }

    private void OnSourceUriLoaded(Uri imageUri, object bitmap)
    {
      progress_notification.ContentView.SetImageViewBitmap(Resource.Id.progress_image, bitmap as Bitmap);
    }

    #region ISelbevioPluginService

    /// <summary>
    /// None of these three callbacks touches sync. The service is driven only by the coordinator
    /// events subscribed in the constructor.
    /// </summary>
    public void HandleCommand(Intent intent, int startId)
    {
    }

    public void OnForegroundStateChanged(bool isForeground)
    {
    }

    public void OnSessionStatusChanged(object sender, SessionStatusArgs eventArgs)
    {
    }

    #endregion
  }
}
