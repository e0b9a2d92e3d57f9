// Stand-in for java.lang's Object, Class, Thread and Runnable as Xamarin binds them: plain .NET objects.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object () { }
        public Object (IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle { get { return IntPtr.Zero; } }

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

    public interface IRunnable
    {
        void Run ();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;

        public Runnable (Action action)
        {
            this.action = action;
        }

        public void Run ()
        {
            action ();
        }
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
        public IllegalArgumentException () { }
        public IllegalArgumentException (string message) : base (message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException () { }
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
