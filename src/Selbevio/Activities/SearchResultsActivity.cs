/*
 * Turns a search or play-from-search intent into a query for a SearchResultsPresenter and shows
 * what the presenter sends back. Because the activity is SingleTop, a repeat search reaches
 * OnNewIntent on the existing instance. That path updates the same presenter rather than creating
 * a second one. The presenter answers through SetResults, which builds a fresh adapter each time
 * and hooks up its item events.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Content.PM;

using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Android;

using Selbevio.UI.Views;
using Selbevio.Data;
using Selbevio.UI.Presenters;

namespace Selbevio.Activities
{
	[Activity (Label = "Nova Selbevio", LaunchMode = LaunchMode.SingleTop,
		ConfigurationChanges=(ConfigChanges.Orientation | ConfigChanges.Keyboard |
		ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize),
		WindowSoftInputMode=SoftInput.AdjustPan)]
	[IntentFilter(new[] {"android.intent.action.SEARCH"})]
	[IntentFilter(new[] {"android.media.action.MEDIA_PLAY_FROM_SEARCH"},
            Categories = new[] { "android.intent.category.DEFAULT" })]
	[MetaData("android.app.searchable", Resource="@xml/theme_oi_search_info")]
	public class SearchResultsActivity : BaseListActivity<Selbevio.Data.ObjectModel, ListItemView>, ISearchResultsView
	{
		SearchResultsPresenter presenter;
	
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
	
			// True only when the intent action is the MediaStore play-from-search action; the
			// plain search action gives false.
			var play_from_search = Intent.Action == Android.Provider.MediaStore.IntentActionMediaPlayFromSearch;

			// The "query" extra is preferred. A null or empty value falls back to the
			// SearchManager extra data key, which may also be null.
			var query = Intent.GetStringExtra ("query");
			if (string.IsNullOrEmpty (query))
				query = Intent.GetStringExtra (SearchManager.ExtraDataKey);

			presenter = new SearchResultsPresenter (query, play_from_search, this);
			presenters.Add (presenter);
		}

		protected override void OnNewIntent (Intent intent)
		{
			// Replacing Intent first makes the reads below, and any later ones, see the new search
			// rather than the one that launched the activity.
			Intent = intent;

			var play_from_search = Intent.Action == Android.Provider.MediaStore.IntentActionMediaPlayFromSearch;

			var query = Intent.GetStringExtra ("query");
			if (string.IsNullOrEmpty (query))
				query = Intent.GetStringExtra (SearchManager.ExtraDataKey);

			presenter.UpdateQuery (query, play_from_search);
		}

		// Each call replaces the whole adapter, so results from an earlier query never mix with
		// new ones.
		public void SetResults (IList<Type> types, SplitSearchResult result)
		{
			var adapter = new SearchResultsListAdapter (this, types, result);
			adapter.ItemActivated += adapter_ItemActivated;
			adapter.ItemActionActivated += adapter_ItemActionActivated;
			Adapter = adapter;
		}
	}
}
