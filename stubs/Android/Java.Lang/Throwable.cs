// Stand-in for java.lang's throwables as Xamarin binds them (System exceptions underneath).
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable () { }
        public Throwable (string message) : base (message) { }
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
