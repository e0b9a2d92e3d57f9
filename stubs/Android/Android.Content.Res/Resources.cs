// Stand-in for android.content.res.Resources: the app's values from its Resources/values/ files.
using Android.Runtime;

namespace Android.Content.Res
{
    public class Resources
    {
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException (string message) : base (message) { }
        }

        public string GetString (int id)
        {
            return ResourceTable.Value ("string", id);
        }

        /// <summary>
        /// The drawable holds only the resource's name, not its image, which Android would load.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable (int id)
        {
            return Android.Graphics.Drawables.Drawable.FromResource (id);
        }

        // "#rrggbb" or "#aarrggbb"
        public Android.Graphics.Color GetColor (int id)
        {
            var hex = ResourceTable.Value ("color", id).TrimStart ('#');
            return new Android.Graphics.Color (unchecked ((int) (System.Convert.ToUInt32 (hex, 16) | (hex.Length == 6 ? 0xff000000 : 0))));
        }

        public int GetInteger (int id)
        {
            return System.Int32.Parse (ResourceTable.Value ("integer", id));
        }

        // "12dp", "12px", "12sp" at the device's density
        public int GetDimensionPixelSize (int id)
        {
            return Android.Views.View.Dimension (ResourceTable.Value ("dimen", id));
        }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics ();
    }

    public class Configuration : Java.Lang.Object
    {
    }
}
