// Stand-in for android.view's menus: options and context menus the device shows and taps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    [Flags]
    public enum ShowAsAction
    {
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8
    }

    public interface IMenuItemOnMenuItemClickListener : IJavaObject
    {
        bool OnMenuItemClick (IMenuItem item);
    }

    public interface IContextMenuContextMenuInfo : IJavaObject
    {
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        View ActionView { get; }
        IMenuItem SetChecked (bool @checked);
        IMenuItem SetIcon (int iconRes);
        IMenuItem SetIcon (Drawable icon);
        IMenuItem SetOnMenuItemClickListener (IMenuItemOnMenuItemClickListener menuItemClickListener);
        IMenuItem SetTitle (string title);
        void SetShowAsAction (ShowAsAction actionEnum);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add (int groupId, int itemId, int order, string title);
        IMenuItem FindItem (int id);
        void RemoveItem (int id);
    }

    public interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle (Java.Lang.ICharSequence title);
    }

    sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        IMenuItemOnMenuItemClickListener listener;

        public int ItemId { get; set; }
        public int GroupId { get; set; }
        public string Title { get; set; }
        public bool IsChecked { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public View ActionView { get; set; }
        public IContextMenuContextMenuInfo MenuInfo { get; set; }
        public ShowAsAction ShowAs { get; private set; }
        public string Icon { get; private set; }

        public IMenuItem SetChecked (bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetIcon (int iconRes) { Icon = ResourceTable.NameOf (iconRes); return this; }
        public IMenuItem SetIcon (Drawable icon) { Icon = icon == null ? null : icon.Name; return this; }
        public IMenuItem SetTitle (string title) { Title = title; return this; }
        public void SetShowAsAction (ShowAsAction actionEnum) { ShowAs = actionEnum; }

        public IMenuItem SetOnMenuItemClickListener (IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            listener = menuItemClickListener;
            return this;
        }

        // The item's own listener first, as Android asks it.
        public bool InvokeListener ()
        {
            return listener != null && listener.OnMenuItemClick (this);
        }
    }

    class Menu : Java.Lang.Object, IContextMenu
    {
        readonly Context context;
        internal readonly List<MenuItem> Items = new List<MenuItem> ();

        public Menu (Context context)
        {
            this.context = context;
        }

        internal string HeaderTitle { get; private set; }
        internal IContextMenuContextMenuInfo Info { get; set; }

        /// <summary>
        /// The order argument is ignored, so items stay in the order added, whereas Android sorts
        /// them by order.
        /// </summary>
        public IMenuItem Add (int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem { GroupId = groupId, ItemId = itemId, Title = title, MenuInfo = Info };
            Items.Add (item);
            return item;
        }

        public IMenuItem FindItem (int id)
        {
            return Items.FirstOrDefault (i => i.ItemId == id);
        }

        public void RemoveItem (int id)
        {
            Items.RemoveAll (i => i.ItemId == id);
        }

        public int Size ()
        {
            return Items.Count;
        }

        public IContextMenu SetHeaderTitle (Java.Lang.ICharSequence title)
        {
            HeaderTitle = title == null ? null : title.ToString ();
            return this;
        }
    }

    // Stand-in for android.view.MenuInflater: menus from Resources/menu/<name>.xml.
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater (Context context)
        {
            this.context = context;
        }

        public void Inflate (int menuRes, IMenu menu)
        {
            var path = Path.Combine (ResourceTable.Folder, "menu", ResourceTable.NameOf (menuRes) + ".xml");
            // Items inside submenus land flat in this one menu, where Android builds a submenu for
            // them.
            foreach (var element in XDocument.Load (path).Root.Descendants ().Where (e => e.Name.LocalName == "item")) {
                Func<string, string> attr = name => (string) element.Attribute (XName.Get (name, View.AndroidNamespace));
                // Group and order are always 0, and icon, visible and enabled are not read, unlike
                // Android.
                var item = (MenuItem) menu.Add (0, ResourceTable.Reference (attr ("id")), 0, ResourceTable.Text (attr ("title")));
                if (attr ("checked") == "true")
                    item.SetChecked (true);
                var show = attr ("showAsAction");
                // Only always, ifRoom and collapseActionView are kept; withText is dropped here,
                // which Android keeps.
                if (show != null)
                    item.SetShowAsAction ((show.Contains ("always") ? ShowAsAction.Always : 0) | (show.Contains ("ifRoom") ? ShowAsAction.IfRoom : 0)
                        | (show.Contains ("collapseActionView") ? ShowAsAction.CollapseActionView : 0));
                var view_class = attr ("actionViewClass");
                // Java names such as android.widget.SearchView match a .NET type
                // case-insensitively; Android loads the class by its name.
                if (view_class != null)
                    item.ActionView = (View) Activator.CreateInstance (typeof (View).Assembly.GetTypes ().First (t =>
                        String.Equals (t.FullName, view_class, StringComparison.OrdinalIgnoreCase)), context);
            }
        }
    }
}
