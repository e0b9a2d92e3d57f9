/*
 * Shows recommended albums in a list-model screen titled "Recommended" with a reload button in the
 * header. OnCreate adds a RecommendationsPresenter built from the "key" intent extra, this view
 * and the number 10. Rows render through RecommendationsListAdapter. Pressing reload raises a
 * Reload load request through the base class, and Dispose unhooks that handler.
 */
using System;
using System.Text;

using Android.App;
using Android.Content.PM;
using Android.OS;

using Vernacular;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.HTTP;
using Selbevio.Localization;
using Selbevio.UI;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
  [Activity (Label = "@string/recommendations",
    ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize,
    WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
  public class RecommendationActivity : BaseListModelActivity<RecommendedAlbum, UI.Android.ListItemView>, IRecommendedView
  {
    protected override void OnCreate (Bundle savedInstanceState)
    {
      base.OnCreate (savedInstanceState);

      HeaderView.SetTitle (Catalog.GetString("Recommended"));
      HeaderView.SetHeaderButton (HeaderButton.Reload);
      // Subscribed after base.OnCreate so HeaderView is available; Dispose removes this same
      // handler.
      HeaderView.HeaderButtonActivated += HeaderView_HeaderButtonActivated;

      var key = Intent.GetStringExtra ("key");
      presenters.Add (new RecommendationsPresenter (key, this, 10));
    }

    protected override void Dispose (bool disposing)
    {
      // Guarded because HeaderView may be null when disposing.
      if (HeaderView != null) {
        HeaderView.HeaderButtonActivated -= HeaderView_HeaderButtonActivated;
      }

      base.Dispose (disposing);
    }

    protected override UI.Android.Adapters.BaseListModelAdapter<RecommendedAlbum, UI.Android.ListItemView> GetAdapter (ListModel<RecommendedAlbum> list)
    {
      return new RecommendationsListAdapter (this, list);
    }

    private void HeaderView_HeaderButtonActivated (object sender, EventArgs e)
    {
      // Routes the header button into the base class load request with the Reload type.
      RaiseLoadActivated (ListLoadType.Reload);
    }
  }
}
