/*
 * Base for activities that show a ListModel of ObjectModel items. Subclasses supply the concrete
 * adapter through GetAdapter. The first SetList or AddRangeToList call creates that adapter and
 * wires its item, item-action and collection-change events, and later calls update the same
 * adapter. OnDestroy unwires those handlers and drops the adapter, and collection changes are
 * re-raised as CollectionChanged with the activity as sender.
 */
using System;

using Android.Content;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
	public abstract class BaseListModelActivity <TModel, TView> : BaseListActivity <TModel, TView>, IListModelView <TModel>
		where TModel : ObjectModel
		where TView : Android.Views.View
	{
		protected abstract BaseListModelAdapter<TModel, TView> GetAdapter (ListModel<TModel> list);

		public event Action<object, ListModel<TModel>> CollectionChanged;

		protected override void OnDestroy ()
		{
			var listModelAdapter = this.Adapter as BaseListModelAdapter<TModel, TView>;
			if (listModelAdapter != null) {
				// New delegates can unsubscribe because delegate equality compares target and
				// method, so they match the ones added in CreateAdapter.
				listModelAdapter.ItemActivated -= new Action<object, int, TModel> (this.adapter_ItemActivated);
				listModelAdapter.ItemActionActivated -= new Action<object, int, TModel> (this.adapter_ItemActionActivated);
				listModelAdapter.CollectionChanged -= new Action<object, ListModel<TModel>> (this.adapter_CollectionChanged);
				listModelAdapter.OnDestroy ();
				// Nulling Adapter after the adapter's own OnDestroy means the destroyed adapter is
				// no longer attached.
				this.Adapter = null;
			}
			base.OnDestroy ();
		}

		public void SetList (ListModel<TModel> list, Source headerSource = null)
		{
			var listModelAdapter = this.Adapter as BaseListModelAdapter<TModel, TView>;
			if (listModelAdapter != null) {
				listModelAdapter.UpdateList (list);
				// A replace scrolls back to the first row, but only when the list is non-empty.
				if (list.Count > 0) {
					this.AdapterView.SetSelection (0);
				}
			} else {
				// A newly created adapter starts at the top, so no SetSelection is needed on this
				// path.
				this.Adapter = CreateAdapter (list);
			}

			this.ResetScrollCount ();
		}

		public void AddRangeToList (ListModel<TModel> list)
		{
			var listModelAdapter = this.Adapter as BaseListModelAdapter<TModel, TView>;
			if (listModelAdapter != null) {
				listModelAdapter.AddRangeToList (list);
			} else {
				this.Adapter = CreateAdapter (list);
			}
		}

		private BaseListModelAdapter<TModel, TView> CreateAdapter (ListModel<TModel> list)
		{
			var listAdapter = GetAdapter (list);
			listAdapter.ItemActivated += new Action<object, int, TModel> (this.adapter_ItemActivated);
			listAdapter.ItemActionActivated += new Action<object, int, TModel> (this.adapter_ItemActionActivated);
			listAdapter.CollectionChanged += new Action<object, ListModel<TModel>> (this.adapter_CollectionChanged);
			return listAdapter;
		}

		protected void adapter_CollectionChanged(object sender, ListModel<TModel> list)
		{
			// Copying the event to a local means a handler removed between the null check and the
			// call cannot cause a null invocation.
			var evt = this.CollectionChanged;
			if (evt != null) {
				evt (this, list);
			}
		}
	}
}
