// Stand-in for android.util: the log, attribute sets (a layout element's attributes), display metrics.
using System;
using System.Collections.Generic;

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException () { }
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException (string message) : base (message) { }
    }

    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7
    }

    // The device's log (logcat): a file in the run's data folder.
    public static class Log
    {
        static readonly object file_lock = new object ();

        public static int WriteLine (LogPriority priority, string tag, string msg)
        {
            var line = String.Format ("{0:HH:mm:ss.fff} {1} {2} {3}/{4}: {5}{6}", DateTime.Now,
                Android.Runtime.AndroidProcess.Pid, Android.Runtime.AndroidProcess.ProcessName, priority.ToString () [0], tag, msg, Environment.NewLine);
            lock (file_lock)
                System.IO.File.AppendAllText (System.IO.Path.Combine (Android.Runtime.AndroidProcess.DataRoot, "logcat.txt"), line);
            return line.Length;
        }

        public static int Debug (string tag, Java.Lang.Throwable tr, string msg)
        {
            return WriteLine (LogPriority.Debug, tag, msg + Environment.NewLine + tr);
        }
    }

    public interface IAttributeSet
    {
        string GetAttributeValue (string namespaceUri, string name);
    }

    // A layout element's attributes, as the inflater hands them to a view's constructor.
    sealed class AttributeSet : IAttributeSet
    {
        readonly List<KeyValuePair<System.Xml.Linq.XName, string>> attributes;

        public AttributeSet (System.Xml.Linq.XElement element)
        {
            attributes = new List<KeyValuePair<System.Xml.Linq.XName, string>> ();
            foreach (var attribute in element.Attributes ())
                attributes.Add (new KeyValuePair<System.Xml.Linq.XName, string> (attribute.Name, attribute.Value));
        }

        public string GetAttributeValue (string namespaceUri, string name)
        {
            foreach (var attribute in attributes)
                if (attribute.Key.LocalName == name && (namespaceUri == null || attribute.Key.NamespaceName == namespaceUri))
                    return attribute.Value;
            return null;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values in this stub, with WidthPixels the only size given; on Android these
        /// describe the device's real display, and Display.GetMetrics fills them in.
        /// </summary>
        public float Density { get { return 1.5f; } }
        public int DensityDpi { get { return 240; } }
        public int WidthPixels { get { return 480; } }
    }
}
