// Stand-in for java.lang's throwables as Xamarin binds them (System exceptions underneath).
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable () { }
        public Throwable (string message) : base (message) { }
        internal Throwable (string message, System.Exception inner) : base (message, inner) { }
    }

    // A .NET exception that no code caught, as Xamarin hands it to Java: its message and its trace.
    sealed class JavaProxyThrowable : Throwable
    {
        public JavaProxyThrowable (System.Exception inner) : base (inner.Message, inner) { }

        public override string StackTrace { get { return InnerException.ToString (); } }
    }

    public class Exception : Throwable
    {
        public Exception () { }
        public Exception (string message) : base (message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException () { }
        public RuntimeException (string message) : base (message) { }
    }
}
