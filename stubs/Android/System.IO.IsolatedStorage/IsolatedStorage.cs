// Stand-in for the isolated storage of Xamarin's BCL, which keeps it among the app's own files on the
// device (.NET's own would be the user's folder on the host, shared by every run).
using System.IO;
using Android.Runtime;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageFile : IDisposable
    {
        internal static string PathOf (string path)
        {
            var root = Path.Combine (AndroidProcess.DataFolder ("files"), ".config", ".isolated-storage");
            Directory.CreateDirectory (root);
            return Path.Combine (root, path);
        }

        public static IsolatedStorageFile GetUserStoreForDomain ()
        {
            return new IsolatedStorageFile ();
        }

        public bool FileExists (string path)
        {
            return File.Exists (PathOf (path));
        }

        public void DeleteFile (string path)
        {
            File.Delete (PathOf (path));
        }

        public void Dispose ()
        {
        }
    }

    public class IsolatedStorageFileStream : FileStream
    {
        public IsolatedStorageFileStream (string path, FileMode mode, FileAccess access)
            : base (IsolatedStorageFile.PathOf (path), mode, access)
        {
        }
    }
}
