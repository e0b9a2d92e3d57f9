// Stand-in for android.graphics: colours, bitmaps and drawables as values; nothing is drawn.
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        public Color (int argb)
        {
            Argb = argb;
        }

        public int Argb { get; private set; }

        public static implicit operator Color (int argb)
        {
            return new Color (argb);
        }

        public override string ToString ()
        {
            return "#" + Argb.ToString ("x8");
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
    }

    // Every image decodes to a blank bitmap here.
    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray (byte [] data, int offset, int length)
        {
            return data == null || length <= 0 ? null : new Bitmap ();
        }
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is clipped and the result is always true; Android returns whether the clip is
        /// non-empty.
        /// </summary>
        public bool ClipPath (Path path)
        {
            return true;
        }
    }

    public class Paint : Java.Lang.Object
    {
        /// <summary>
        /// Every character counts as 8 pixels, so "abc" gives 24 whatever the paint's font or size.
        /// </summary>
        public float MeasureText (string text)
        {
            return text == null ? 0 : text.Length * 8;
        }
    }
}

namespace Android.Graphics.Drawables
{
    // A drawable keeps the name of the resource it came from; the device shows that name.
    public class Drawable : Java.Lang.Object
    {
        public string Name { get; internal set; }
        public int Level { get; private set; }
        public int IntrinsicWidth { get { return 24; } }
        public int IntrinsicHeight { get { return 24; } }

        public bool SetLevel (int level)
        {
            bool changed = Level != level;
            Level = level;
            return changed;
        }

        internal static Drawable FromResource (int id)
        {
            return new Drawable { Name = ResourceTable.NameOf (id) };
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable (Color color)
        {
            Name = color.ToString ();
        }
    }
}

namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        public enum Direction
        {
            Cw = 0,
        }

        public void AddRoundRect (RectF rect, float rx, float ry, Direction dir) { }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF (float left, float top, float right, float bottom) { }
    }
}
