/*
 * Builds a long-press menu from a source's actions for the subclass's ContextMenuView. OnStart
 * registers that view once. OnCreateContextMenu maps the pressed row to a Source and adds one item
 * per action, and OnContextItemSelected runs the action whose index is the chosen item's id. The
 * action list stays in a field between those two calls.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Data.Contexts;
using Selbevio.Player;
using Selbevio.UI;

namespace Selbevio.Activities
{
    // An activity whose list items have a context menu: what the user can do with the source.
    public abstract class BaseContextMenuActivity : BaseActivity
    {
        /// <summary>
        /// Replaced on each menu that finds a source; a press that finds none returns before this
        /// is set, so the previous list is kept.
        /// </summary>
        IList<KeyValuePair<string, Action>> context_actions;
        bool registered;

        // The view whose items have the menu.
        protected virtual View ContextMenuView { get { return null; } }

        // The source the listed tracks belong to: the one the intent names, else the one playing.
        protected Source SourceContextForTracks {
            get {
                var key = Intent == null ? null : Intent.GetStringExtra (NavigationManager.EXTRAS_KEY);
                // A key naming a model that is not a Source gives null from the cast, so the
                // playing source is used in that case too.
                return (key == null ? null : ModelFactory.GetInstance (new ObjectKey (key)) as Source) ?? SelbevioPlayerFrontend.CurrentSource;
            }
        }

        protected override void OnStart ()
        {
            base.OnStart ();
            // A null view is not registered, and registration is tried again on the next start.
            if (!registered && ContextMenuView != null) {
                RegisterForContextMenu (ContextMenuView);
                registered = true;
            }
        }

        public override void OnCreateContextMenu (IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            base.OnCreateContextMenu (menu, v, menuInfo);
            var info = menuInfo as AdapterView.AdapterContextMenuInfo;
            var list = v as ListView;
            var adapter = list == null ? null : list.Adapter;
            // ListView positions count header rows. With one header, pressing row 3 gives adapter
            // index 2, and the header itself gives -1 and so no menu.
            int position = info == null ? -1 : info.Position - (list == null ? 0 : list.HeaderViewsCount);
            var item = adapter == null || position < 0 || position >= adapter.Count ? null : ItemAt (adapter, position);
            var source = item is RecommendedAlbum ? ((RecommendedAlbum) item).Album : item as Source;
            if (source == null)
                return;
            context_actions = SourceContext.Actions (source);
            menu.SetHeaderTitle (new Java.Lang.String (source.Name));
            for (int i = 0; i < context_actions.Count; i++)
                menu.Add (0, i, i, context_actions [i].Key);
        }

        public override bool OnContextItemSelected (IMenuItem item)
        {
            if (context_actions == null || item.ItemId < 0 || item.ItemId >= context_actions.Count)
                return base.OnContextItemSelected (item);
            context_actions [item.ItemId].Value ();
            return true;
        }

        // The model an adapter holds at a position, through its typed indexer.
        static object ItemAt (IListAdapter adapter, int position)
        {
            // Looks for an int indexer on the adapter's own runtime type; an adapter without one
            // gives no item and so no menu.
            var indexer = adapter.GetType ().GetProperty ("Item", new [] { typeof (int) });
            return indexer == null ? null : indexer.GetValue (adapter, new object [] { position });
        }
    }
}
