/*
 * Lists history entries as a list-model screen. A HistoryPresenter built from the "key" intent
 * extra feeds the base activity, which asks GetAdapter for the adapter that shows the list.
 */
using Android.App;
using Android.Content.PM;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
  [Activity (Label = "@string/history",
    ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize,
    WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
  public class HistoryActivity : BaseListModelActivity<ObjectModel, ListItemView>, IHistoryView
  {
    protected override void OnCreate (Android.OS.Bundle bundle)
    {
      base.OnCreate (bundle);

      presenters.Add (new HistoryPresenter (Intent.GetStringExtra ("key"), this));
    }

    /// <summary>
    /// Called with the list to display; entries render through PlaySequenceListAdapter rather than
    /// a generic item adapter.
    /// </summary>
    protected override BaseListModelAdapter<ObjectModel, ListItemView> GetAdapter (ListModel<ObjectModel> list)
    {
      return new PlaySequenceListAdapter (this, list);
    }
  }
}
