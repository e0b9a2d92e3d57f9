/*
 * Base for list adapters that make one view per model and leave creating and filling it to
 * subclasses. GetView gets the model through the indexer and reuses the recycled view if it is a
 * TView; otherwise it calls CreateView. It then tags the view with its position and calls
 * PopulateView. Two click listeners are made on the first GetView and passed to every new view,
 * and they raise the public ItemActivated and ItemActionActivated events. OnDestroy clears the
 * context, the inflater and all event handlers.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Selbevio.UI.Views;

namespace Selbevio.UI.Android.Adapters
{
  public abstract class BaseListAdapter<TModel, TView> : BaseAdapter<TModel>, IListViewEvents<TModel>
      where TView : View
  {
    /// <summary>
    /// Created once, then shared by every view this adapter creates.
    /// </summary>
    private ListActivationListener<TModel> activated_listener;
    private ListActivationListener<TModel> action_activated_listener;

    public event Action<object, int, TModel> ItemActivated
    {
      add { item_activated += value; }
      remove { item_activated -= value; }
    }
    /// <summary>
    /// The private backing event, which lets OnDestroy drop every subscriber by setting it to null.
    /// </summary>
    private event Action<object, int, TModel> item_activated;

    public event Action<object, int, TModel> ItemActionActivated
    {
      add { item_action_activated += value; }
      remove { item_action_activated -= value; }
    }
    private event Action<object, int, TModel> item_action_activated;

    protected Context context { get; private set; }
    protected LayoutInflater inflater { get; private set; }

    protected BaseListAdapter(Context context) : base()
    {
      this.context = context;
      this.inflater = LayoutInflater.From(context);
    }

    /// <summary>Do any memory cleanup you may need to do, clear any listeners or messengers, etc.</summary>
    public virtual void OnDestroy()
    {
      this.context = null;
      this.inflater = null;
      this.item_activated = null;
      this.item_action_activated = null;
    }

    public override long GetItemId(int position)
    {
      TModel item = this[position];
      // The id is the model's hash code, or 0 for a null model, so two models with equal hashes
      // get equal ids.
      return item != null ? item.GetHashCode() : 0;
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      TModel model = this[position];
      TView view = convertView as TView;

      if (null == activated_listener)
      {
        // The events as they are when an item is clicked, with the handlers added since
        activated_listener = new ListActivationListener<TModel>(this, (sender, index, item) => { if (item_activated != null) item_activated(sender, index, item); });
        action_activated_listener = new ListActivationListener<TModel>(this, (sender, index, item) => { if (item_action_activated != null) item_action_activated(sender, index, item); });
      }

      if (view == null)
      {
        view = CreateView(activated_listener, action_activated_listener);
      }
      // Rewritten on each call, so a recycled view's tag always holds its current row position.
      view.Tag = new Java.Lang.Integer(position);
      PopulateView(model, view);

      return view;
    }

    /// <summary>
    /// Gets the shared listeners so the subclass can attach them to the views it builds.
    /// </summary>
    protected abstract TView CreateView(View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener);

    protected abstract void PopulateView(TModel model, TView view);
  }
}
