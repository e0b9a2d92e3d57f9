/*
 * Shows the top charts list: it sets the header title, attaches a top charts presenter, and
 * supplies a top charts adapter for the ObjectModel list shown by the base list activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;
using Selbevio.UI.Android.Adapters;

namespace Selbevio.Activities
{
    [Activity(Label = "@string/top_charts", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden, WindowSoftInputMode = Android.Views.SoftInput.AdjustNothing)]
    public class TopChartsActivity : BaseListModelActivity<ObjectModel, ListItemView>, ITopChartsView
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The title is looked up as a localized string rather than taken from the activity
            // label.
            HeaderView.SetTitle(Vernacular.Catalog.GetString("Top Charts"));

            presenters.Add(new TopChartsPresenter(this));
        }

        /// <summary>
        /// The base list activity calls this to build the adapter for the list model it receives.
        /// </summary>
        protected override BaseListModelAdapter<ObjectModel, ListItemView> GetAdapter(ListModel<ObjectModel> list)
        {
            return new TopChartsListAdapter(this, list);
        }
    }
}
