// Stand-in for java.lang's Object, Class, Thread and Runnable as Xamarin binds them: plain .NET objects.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object () { }

        public Class Class { get { return Class.FromType (GetType ()); } }

        public void Dispose ()
        {
            Dispose (true);
        }

        protected virtual void Dispose (bool disposing) { }
    }

    public sealed class Class : Object
    {
        internal Type Type { get; private set; }

        public static Class FromType (Type type)
        {
            return new Class { Type = type };
        }

        public string Name { get { return Type.FullName; } }
    }

    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler
        {
            void UncaughtException (Thread thread, Throwable ex);
        }

        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
    }

    public class IllegalArgumentException : RuntimeException
    {
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException (string message) : base (message) { }
    }
}

namespace Java.Lang.Reflect
{
    // Only named by an alias in the app; nothing of it is called.
    public static class Array
    {
    }
}

namespace Java.Lang
{
    // The runtime of the process: its memory, and the commands it can run (only logcat here,
    // which reads the device's log).
    public sealed class Runtime : Object
    {
        public static Runtime GetRuntime ()
        {
            // Each call gives a new instance, where Java returns the one Runtime of the process.
            return new Runtime ();
        }

        public long TotalMemory () { return System.GC.GetTotalMemory (false); }
        public long MaxMemory () { return System.GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes; }

        public Process Exec (string [] progArray)
        {
            // Only logcat can be run, and its output is read from a file; Java starts any program.
            if (progArray.Length == 0 || progArray [0] != "logcat")
                throw new Java.IO.IOException ("Cannot run program \"" + (progArray.Length == 0 ? "" : progArray [0]) + "\"");
            var log = System.IO.Path.Combine (Android.Runtime.AndroidProcess.DataRoot, "logcat.txt");
            return new Process (System.IO.File.Exists (log) ? System.IO.File.ReadAllBytes (log) : new byte [0]);
        }
    }

    public sealed class Process : Object
    {
        internal Process (byte [] output)
        {
            InputStream = new System.IO.MemoryStream (output);
        }

        public System.IO.Stream InputStream { get; private set; }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException (string message) : base (message) { }
    }
}
