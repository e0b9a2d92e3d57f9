// Stand-in for android.view.LayoutInflater: builds views from the app's Resources/layout/<name>.xml,
// each tag naming an Android widget or one of the app's own view classes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        LayoutInflater (Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From (Context context)
        {
            return new LayoutInflater (context);
        }

        public View Inflate (int resource, ViewGroup root)
        {
            return Inflate (resource, root, root != null);
        }

        public View Inflate (int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.NameOf (resource);
            var path = Path.Combine (ResourceTable.Folder, "layout", name + ".xml");
            if (name == null || !File.Exists (path))
                throw new Android.Content.Res.Resources.NotFoundException ("Layout resource ID #0x" + resource.ToString ("x"));
            var element = XDocument.Load (path).Root;
            // In this stub a merge layout with a null root, or with attachToRoot false, is not
            // rejected. Android throws InflateException for either case.
            if (element.Name.LocalName == "merge") {
                AddChildren (root, element);
                return root;
            }
            var view = Create (element);
            if (root != null && attachToRoot) {
                root.AddView (view);
                return root;
            }
            return view;
        }

        View Create (XElement element)
        {
            if (element.Name.LocalName == "include") {
                var layout = ResourceTable.IdOf ("Layout", ((string) element.Attribute ("layout")).Split ('/').Last ());
                var included = Inflate (layout, null, false);
                var id = element.Attributes ().FirstOrDefault (a => a.Name.LocalName == "id");
                if (id != null)
                    included.Id = ResourceTable.Reference (id.Value);
                return included;
            }
            var type = ViewType (element.Name.LocalName);
            var attrs = new AttributeSet (element);
            var ctor = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) });
            var view = ctor != null
                ? (View) ctor.Invoke (new object [] { context, attrs })
                : (View) Activator.CreateInstance (type, context);
            var group = view as ViewGroup;
            if (group != null)
                AddChildren (group, element);
            view.FinishInflate ();
            return view;
        }

        void AddChildren (ViewGroup group, XElement element)
        {
            foreach (var child in element.Elements ())
                group.AddView (Create (child));
        }

        // An Android widget by its simple name, or a class of the app's (or Android's) by its full
        // name, whatever the case of its namespace.
        static Type ViewType (string tag)
        {
            var android = typeof (View).Assembly;
            if (!tag.Contains ('.')) {
                foreach (var ns in new [] { "Android.Widget.", "Android.Views.", "Android.Webkit." }) {
                    var type = android.GetType (ns + tag);
                    if (type != null)
                        return type;
                }
                // An unknown tag throws InvalidOperationException in this stub, where Android
                // throws InflateException.
                throw new InvalidOperationException ("Unknown view tag " + tag);
            }
            var found = AndroidProcess.App.GetTypes ().Concat (android.GetTypes ())
                .FirstOrDefault (t => String.Equals (t.FullName, tag, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new InvalidOperationException ("Unknown view class " + tag);
            return found;
        }
    }
}
