/*
 * Home-screen widget provider showing the current track, its artwork, and play/pause and next
 * buttons. OnUpdate draws an empty-state widget from a null player and sends a refresh message on
 * the player frontend's message bus. The public UpdatePlayerWidget builds RemoteViews from a
 * player and pushes them to every placed instance. Artwork is cached in two static fields keyed by
 * icon URI; a new URI starts an asynchronous ImageStore fetch, and its callback rebuilds the
 * widget only if that URI is still current. Taps open the main or player activity, and the buttons
 * send PlayerService intents carrying a command number.
 */
using System;

using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Selbevio.Activities;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Ipc;
using Selbevio.Player;
using Selbevio.Player.Ipc;
using Selbevio.Local;
using Selbevio.Services;
using Selbevio.UI;

using Resources = Android.Content.Res.Resources;

namespace Selbevio.Player
{
  [BroadcastReceiver (Label = "Oi Selbevio")]
  [IntentFilter (new[] { "android.appwidget.action.APPWIDGET_UPDATE"})]
  [MetaData ("android.appwidget.provider", Resource = "@xml/theme_oi_player_widget_info")]
  public class PlayerWidget : AppWidgetProvider
  {
    private const String TAG = "PlayerWidget";

    // Static so the cache survives across broadcasts and rebuilds; artwork_uri is the icon URI
    // that current_artwork belongs to or is being loaded for.
    private static Uri artwork_uri;
    private static Bitmap current_artwork;
    
    #region AppWidgetProvider Implementation
    
    public override void OnUpdate (Context context, AppWidgetManager appWidgetManager, int[] widgetIds)
    {
      // The cast picks the player overload, since a bare null would also match the RemoteViews
      // overload.
      UpdatePlayerWidget (context, (SelbevioPlayerBackend) null, widgetIds);
      SelbevioPlayerFrontend.MessageBus.Send (new PlayerWidgetRefreshMessage ());
    }

    #endregion
    
    #region Static Methods

    public static bool UpdatePlayerWidget (Context context, SelbevioPlayerBackend player, int[] widgetIds = null)
    {
      // Passes null ids, so the private overload looks up every placed instance of this widget.
      UpdatePlayerWidget (context, CreateWidgetView (context, player), null);
      
      return true;
    }

    private static bool UpdatePlayerWidget (Context context, RemoteViews view, int[] widgetIds = null)
    {
      AppWidgetManager widgetManager = AppWidgetManager.GetInstance (context);
      if (widgetIds == null) {
        widgetIds = widgetManager.GetAppWidgetIds (new ComponentName (context, Java.Lang.Class.FromType (typeof (PlayerWidget))));
      }
      
      // With no widgets placed, nothing is sent and false is returned.
      if (widgetIds.Length <= 0) {
        return false;
      }
      
      widgetManager.UpdateAppWidget (widgetIds, view);
      
      return true;
    }
    
    private static RemoteViews CreateWidgetView (Context context, SelbevioPlayerBackend player, Bitmap artwork = null)
    {
      Track track = null;
      bool is_playing = false;
      
      if (player != null) {
        track = player.CurrentTrack;
        is_playing = player.IsPlaying;
      }

      var view = new RemoteViews (context.PackageName, Resource.Layout.theme_oi_player_widget);

      if (track != null) {
        view.SetViewVisibility (Resource.Id.no_content_message, (int)ViewStates.Gone);
        view.SetViewVisibility (Resource.Id.content, (int)ViewStates.Visible);
        view.SetTextViewText (Resource.Id.label_title, track.Name);
        view.SetTextViewText (Resource.Id.label_artist, track.ArtistName);
        
        // Same icon as cached: reuse the cached bitmap unless the caller supplied one, as the
        // fetch callback does.
        if (artwork_uri == track.IconUri) {
          if (artwork == null) {
            artwork = current_artwork;
          }
        } else if (track.IconUri != null) {
          // Clearing the cache and recording the new URI before fetching makes a callback for an
          // older URI fail the check below.
          current_artwork = null;
          artwork_uri = track.IconUri;
          
          Resources resources = context.Resources;
          int size = resources.GetDimensionPixelSize (Resource.Dimension.player_widget_artwork_size);
          
          Session.ImageStore.Get (track.IconUri, size, size, (uri, bitmap) => {
            // Only a non-null bitmap for the latest requested URI is applied. It is cached and the
            // widget is rebuilt with it, which takes the same-URI branch above and starts no
            // second fetch.
            if (bitmap != null && artwork_uri == uri) {
              current_artwork = bitmap as Bitmap;
              UpdatePlayerWidget (context, CreateWidgetView (context, player, bitmap as Bitmap), null);
            }
          });
        }
      } else {
        view.SetViewVisibility (Resource.Id.no_content_message, (int)ViewStates.Visible);
        view.SetViewVisibility (Resource.Id.content, (int)ViewStates.Gone);
      }
      
      Intent launcherIntent = new Intent (context, typeof (MainActivity));
      launcherIntent.AddFlags (ActivityFlags.NewTask | ActivityFlags.ClearTop);
      
      // Both activity PendingIntents use request code 0; they stay distinct because their target
      // activities differ.
      PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, launcherIntent, 0);
      view.SetOnClickPendingIntent (Resource.Id.no_content_message, pendingIntent);

      Intent playerIntent = new Intent (context, typeof (PlayerActivity));
      playerIntent.AddFlags (ActivityFlags.NewTask | ActivityFlags.ClearTop);

      pendingIntent = PendingIntent.GetActivity(context, 0, playerIntent, 0);
      view.SetOnClickPendingIntent (Resource.Id.text_container, pendingIntent);
      
      PlayerCommand playerCommand = PlayerCommand.Play;
      int playImageResId = Resource.Drawable.player_widget_button_play;

      // The button shows the command it will send: pause while playing, play otherwise.
      if (is_playing) {
        playerCommand = PlayerCommand.Pause;
        playImageResId = Resource.Drawable.player_widget_button_pause;
      }

      view.SetImageViewResource (Resource.Id.button_play_pause, playImageResId);
      view.SetOnClickPendingIntent (Resource.Id.button_play_pause, CreatePlayerAction (context, playerCommand));
      view.SetOnClickPendingIntent (Resource.Id.button_next, CreatePlayerAction (context, PlayerCommand.Next));

      if (artwork != null) {
        view.SetImageViewBitmap (Resource.Id.artwork, artwork);
      }

      return view;
    }

    private static PendingIntent CreatePlayerAction (Context context, PlayerCommand command, int value = 0)
    {
      var componentName = new ComponentName (context, Java.Lang.Class.FromType (typeof (PlayerService)));
      var startPlayerServiceIntent = new Intent (Selbevio.Net.AndroidSession.ActionPlayerServiceCmd);
      startPlayerServiceIntent.SetComponent (componentName);
      startPlayerServiceIntent.PutExtra ("selbevio.playerservice.command.key",  (int)command);
      startPlayerServiceIntent.PutExtra ("selbevio.playerservice.command.value", value);

      // Using the command number as the request code gives each command its own PendingIntent.
      // Intents that differ only in extras would otherwise resolve to one shared PendingIntent
      // that keeps the first intent's extras.
      return PendingIntent.GetService (context, (int)command, startPlayerServiceIntent, (PendingIntentFlags)0);
    }

    #endregion
  }
}
