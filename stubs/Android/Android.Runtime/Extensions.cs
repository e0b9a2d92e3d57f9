// Stand-in for Xamarin's JavaCast: here every Java object is already its .NET type.
namespace Android.Runtime
{
    public static class Extensions
    {
        public static T JavaCast<T> (this IJavaObject instance) where T : class, IJavaObject
        {
            return instance as T;
        }
    }
}
