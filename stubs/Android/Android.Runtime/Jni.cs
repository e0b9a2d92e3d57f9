// Stand-in for Xamarin's JNI glue: there is no Java here, the handles are only carried along.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    public interface IJavaObject
    {
    }
}
