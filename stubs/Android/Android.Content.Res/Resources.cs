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
    }
}
