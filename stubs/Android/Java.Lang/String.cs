// Stand-in for java.lang.CharSequence and String.
namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String (string value)
        {
            this.value = value;
        }

        public override string ToString ()
        {
            return value;
        }
    }

    public class UnsupportedOperationException : RuntimeException
    {
    }
}

namespace Java.Lang
{
    // A boxed int, as list adapters tag their item views with it.
    public sealed class Integer : Object, System.IConvertible
    {
        readonly int value;

        public Integer (int value)
        {
            this.value = value;
        }

        public override string ToString () { return value.ToString (); }

        System.TypeCode System.IConvertible.GetTypeCode () { return System.TypeCode.Int32; }
        bool System.IConvertible.ToBoolean (System.IFormatProvider p) { return value != 0; }
        byte System.IConvertible.ToByte (System.IFormatProvider p) { return (byte) value; }
        char System.IConvertible.ToChar (System.IFormatProvider p) { return (char) value; }
        System.DateTime System.IConvertible.ToDateTime (System.IFormatProvider p) { throw new System.InvalidCastException (); }
        decimal System.IConvertible.ToDecimal (System.IFormatProvider p) { return value; }
        double System.IConvertible.ToDouble (System.IFormatProvider p) { return value; }
        short System.IConvertible.ToInt16 (System.IFormatProvider p) { return (short) value; }
        int System.IConvertible.ToInt32 (System.IFormatProvider p) { return value; }
        long System.IConvertible.ToInt64 (System.IFormatProvider p) { return value; }
        sbyte System.IConvertible.ToSByte (System.IFormatProvider p) { return (sbyte) value; }
        float System.IConvertible.ToSingle (System.IFormatProvider p) { return value; }
        string System.IConvertible.ToString (System.IFormatProvider p) { return ToString (); }
        object System.IConvertible.ToType (System.Type type, System.IFormatProvider p) { return System.Convert.ChangeType (value, type, p); }
        ushort System.IConvertible.ToUInt16 (System.IFormatProvider p) { return (ushort) value; }
        uint System.IConvertible.ToUInt32 (System.IFormatProvider p) { return (uint) value; }
        ulong System.IConvertible.ToUInt64 (System.IFormatProvider p) { return (ulong) value; }
    }
}

namespace Java.Util
{
    // The device's locale.
    public sealed class Locale : Java.Lang.Object
    {
        /// <summary>
        /// One shared instance whose Language and Country read the current culture at each access,
        /// so they follow any change to it; Java's default Locale keeps fixed fields until a new
        /// default is set.
        /// </summary>
        public static Locale Default { get; } = new Locale ();

        public string Language { get { return System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName; } }
        public string Country {
            get {
                var name = System.Globalization.CultureInfo.CurrentCulture.Name;
                return name.Contains ('-') ? new System.Globalization.RegionInfo (name).TwoLetterISORegionName : "";
            }
        }
    }
}
