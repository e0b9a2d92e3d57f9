/*
 * Merges several per-type result lists into one Android list, in which each type in `types` gets a
 * header row followed by its currently displayed entries. Subclasses supply entries, loaded sizes
 * and total counts through the abstract methods, and must call SetupDisplayedResults before the
 * list is read, because the indexer and Count look up `displayed[type]` for every type and a
 * missing key throws. A section starts truncated to InitialDisplayCount entries, plus a More row
 * when more exist; clicking that row swaps in the section's full list. The adapter subscribes to
 * the current user's collection changes when constructed and unsubscribes in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Selbevio.Data;
using Selbevio.Data.Models;

namespace Selbevio.UI.Android.Adapters
{
	public abstract class MultiTypeListAdapter : BaseListAdapter<ObjectModel, ListItemView>
	{
		/// <summary>
		/// GetItemViewType returns these values as ints, and ViewTypeCount is their number, so the
		/// members must stay numbered from zero without gaps.
		/// </summary>
		protected enum ViewType
		{
			Header,
			Result,
			More,
		}

		/// <summary>
		/// Placeholder row appended to a truncated section; it carries the section's type and total
		/// count so GetView can build the "more results" text.
		/// </summary>
		private class More : ObjectModel
		{
			public More ()
				: base ((string)null)
			{
			}

			public Type Type { get; set; }
			public long Count { get; set; }
		}

		/// <summary>
		/// Remembers which section it expands; because the view is recycled, GetView reassigns Type
		/// on every bind.
		/// </summary>
		private class MoreListItemView : ListItemView
		{
			public Type Type { get; set; }

			public MoreListItemView (Context context)
				: base (context, Resource.Layout.list_item_more_view, null, null, true)
			{
			}
		}

		public MultiTypeListAdapter (Context context, IList<Type> types)
			: base (context)
		{
			this.types = types;

			// Any change to the user's collection redraws the list so that action-button states
			// stay current; OnDestroy removes this handler.
			Session.CurrentUser.Collection.CollectionChanged += collection_CollectionChanged;
		}

		protected virtual int InitialDisplayCount {
			get {
				return 3;
			}
		}

		public override void OnDestroy ()
		{
			Session.CurrentUser.Collection.CollectionChanged -= collection_CollectionChanged;
			base.OnDestroy ();
		}

		private void collection_CollectionChanged (object sender, EventArgs e)
		{
			NotifyDataSetChanged ();
		}

		protected abstract void GetMoreResultsStrings (Type type, long count, out string title, out string description);
		protected abstract long GetCountForType (Type type);
		protected abstract long GetSizeForType (Type type);
		protected abstract ListModel<ObjectModel> GetListModelForType (Type type);
		protected abstract ObjectModel GetObjectEntry (Type type, int offset);

		/// <summary>
		/// Per type, size = min(loaded entries, InitialDisplayCount) and the More row is added when
		/// size &lt; total count. For example, 10 loaded of 25 total gives 3 entries plus
		/// More(Count = 25); 2 of 2 gives 2 entries and no More; 0 loaded of 5 total gives only a
		/// More row.
		/// </summary>
		protected void SetupDisplayedResults ()
		{
			foreach (var type in types) {
				var list = displayed [type] = new ListModel<ObjectModel> ();

				var size = (int)Math.Min (GetSizeForType (type), InitialDisplayCount);
				var count = GetCountForType (type);
				for (int i = 0; i < size; ++i) {
					list.Add (GetObjectEntry (type, i));
				}

				if (size < count) {
					list.Add (new More {
						Type = type,
						Count = count,
					});
				}
			}
		}

		/// <summary>
		/// Replaces the whole section with whatever GetListModelForType returns, which drops the
		/// truncated list and its More row.
		/// </summary>
		void more_view_Click (object sender, EventArgs e)
		{
			var view = sender as MoreListItemView;
			displayed [view.Type] = GetListModelForType (view.Type);
			NotifyDataSetChanged ();
		}

		/// <summary>
		/// Each section occupies 1 + displayed.Count positions. With A showing 3 entries plus More
		/// (5 positions) and B showing 2 entries: 0 is A's header, 1–4 map to A's list[position -
		/// 1], and 5 becomes 0 after subtracting 5, which is B's header. Headers and positions past
		/// the end yield null.
		/// </summary>
		public override ObjectModel this [int position] {
			get {
				foreach (var type in types) {
					if (position == 0) {
						return null; // header
					}

					var size = displayed[type].Count + 1; // include for header
					if (position < size) {
						var list = displayed[type];
						return list[position - 1];
					}

					position -= size;
				}

				return null;
			}
		}

		public override int Count {
			get {
				int total = 0;
				// Every type adds a header even when its section is empty.
				foreach (var type in types) {
					total += 1 + displayed[type].Count; // include for header
				}

				return total;
			}
		}

		/// <summary>
		/// Returning false makes the ListView consult IsEnabled, which disables header rows.
		/// </summary>
		public override bool AreAllItemsEnabled ()
		{
			return false;
		}

		public override bool IsEnabled (int position)
		{
			return GetItemViewType (position) != (int)ViewType.Header;
		}

		public override int ViewTypeCount {
			get {
				return Enum.GetValues (typeof(ViewType)).Length;
			}
		}

		/// <summary>
		/// Classifies a row from the indexer's result: the More placeholder, any other non-null
		/// model as a result, and null as a header. Each call walks the sections from the start.
		/// </summary>
		public override int GetItemViewType (int position)
		{
			var model = this [position];
			if (model is More) {
				return (int)ViewType.More;
			} else if (model != null) {
				return (int)ViewType.Result;
			}

			return (int)ViewType.Header;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			switch (GetItemViewType (position)) {
			case (int)ViewType.Header:
				// Header and More views are created only when convertView is null or of another
				// class, so the click handler is attached once per created view, not on every
				// rebind.
				var header = convertView as TextView ?? inflater.Inflate (Resource.Layout.browse_header, null) as TextView;
				var type = GetType (position);
				header.Text = GetHeaderTitle (type);
				return header;

			case (int)ViewType.More:
				var v = convertView as MoreListItemView;
				if (v == null) {
					v = new MoreListItemView (context);
					v.Click += more_view_Click;
					v.Focusable = true;
					v.Clickable = true;
				}

				var more = this [position] as More;
				string title, description;
				GetMoreResultsStrings (more.Type, more.Count, out title, out description);
				v.Type = more.Type;
				v.SetText (title, description);
				return v;

			case (int)ViewType.Result:
			default:
				return base.GetView (position, convertView, parent);
			}
		}

		protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
		{
			return new ListItemView (context, activated_listener, action_activated_listener);
		}

		/// <summary>
		/// Overload of object.GetType: walks the sections like the indexer, but returns the
		/// section's type for any position inside it, or null past the end.
		/// </summary>
		private Type GetType (int position)
		{
			foreach (var type in types) {
				var list = displayed[type];
				var size = list.Count + 1; // include for header
				if (position < size) {
					return type;
				}

				position -= size;
			}

			return null;
		}

		/// <summary>
		/// Unrecognised types get a null title.
		/// </summary>
		protected virtual string GetHeaderTitle (Type type)
		{
			if (type == typeof(Artist)) {
				return Vernacular.Catalog.GetString ("Artists");
			} if (type == typeof(Album)) {
				return Vernacular.Catalog.GetString ("Albums");
			} if (type == typeof(Track)) {
				return Vernacular.Catalog.GetString ("Songs");
			} if (type == typeof(Playlist)) {
				return Vernacular.Catalog.GetString ("Playlists");
			} if (type == typeof(User)) {
				return Vernacular.Catalog.GetString ("People");
			}

			return null;
		}

		/// <summary>
		/// The constructor overwrites this initial list; the order of types sets the order of
		/// sections.
		/// </summary>
		private readonly IList<Type> types = new List<Type> ();
		/// <summary>
		/// Per type, the list currently shown; it starts truncated and is replaced by the full list
		/// after a More click.
		/// </summary>
		private readonly IDictionary<Type, ListModel<ObjectModel>> displayed = new Dictionary<Type, ListModel<ObjectModel>> ();
	}
}
