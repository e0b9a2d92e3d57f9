/*
 * Shows an activity stream of updates in a list. The presenter created in OnCreate sends update
 * sets through SetUpdateSet, which replaces the list, or AddRangeToUpdateSet, which appends to it,
 * and whichever is called first builds the adapter. The adapter's scroll events set and clear a
 * shared flag that the list's touch listener reads. While the adapter reports that its sources are
 * scrolling, touches on the list are swallowed.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Selbevio.Data.Updates;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/activity", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class ActivityStreamActivity : BaseListActivity<Update, UpdateItemViewBase>, IActivityStreamView
	{
		private bool scroll_locked;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// The presenter gets the "key" intent extra and is added only after base.OnCreate has
			// run.
			presenters.Add (new ActivityStreamPresenter (this.Intent.GetStringExtra ("key"), this));

			var color = this.Resources.GetColor (Resource.Color.list_background);
			AdapterView.SetBackgroundColor (color);
			// The same color serves as the list background, the cache color hint and the header
			// background, so all three show one color.
			AdapterView.CacheColorHint = color;
			AdapterView.SetOnTouchListener (new ListViewTouchListener (this));

			var header = this.FindViewById (Resource.Id.header);
			header.SetBackgroundColor (color);
		}

		public void SetUpdateSet (UpdateSet updateSet)
		{
			var listAdapter = this.Adapter as ActivityStreamListAdapter;
			if (listAdapter == null) {
				this.Adapter = CreateAdapter (updateSet);
			} else {
				listAdapter.SetUpdateSet (updateSet);
			}

			// Only a full replace resets the scroll count; AddRangeToUpdateSet appends without
			// resetting it.
			this.ResetScrollCount ();
		}

		public void AddRangeToUpdateSet (UpdateSet updateSet)
		{
			var listAdapter = this.Adapter as ActivityStreamListAdapter;
			if (listAdapter == null) {
				this.Adapter = CreateAdapter (updateSet);
			} else {
				listAdapter.AddRangeToUpdateSet (updateSet);
			}
		}

		private ActivityStreamListAdapter CreateAdapter (UpdateSet updateSet)
		{
			var listAdapter = new ActivityStreamListAdapter (this, updateSet);
			// scroll_locked stays true from SourcesBeganScrolling until SourcesEndedScrolling; the
			// lambdas capture this activity for as long as the adapter lives.
			listAdapter.SourcesBeganScrolling += (sender, e) => scroll_locked = true;
			listAdapter.SourcesEndedScrolling += (sender, e) => scroll_locked = false;
			return listAdapter;
		}

		private class ListViewTouchListener : Java.Lang.Object, View.IOnTouchListener
		{
			private ActivityStreamActivity activity;

			public ListViewTouchListener (ActivityStreamActivity activity)
			{
				this.activity = activity;
			}


			/// <summary>
			/// Returning true consumes the touch so the list never handles it, while false lets
			/// normal list touch handling run.
			/// </summary>
			public bool OnTouch (View v, MotionEvent e)
			{
				return activity.scroll_locked;
			}
		}
	}
}
