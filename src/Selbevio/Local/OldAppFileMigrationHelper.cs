/*
 * Locates and removes audio files left by the older app layout under a "selbevio/audio" folder on
 * external storage. A lazily created single instance fixes both paths at first use. Old tracks are
 * named from the track key and the playback key version, and the audio store uses that name to
 * open, and later delete, one file per track. CanMigrate gates the callers, and the folder is
 * removed either in bulk by CleanUpOldFiles or once RepoMan finds it empty.
 */
using System;
using System.IO;
using Selbevio.Data;
using Hyena;
using System.Linq;

namespace Selbevio.Local
{
    internal class OldAppFileMigrationHelper
    {
        private const string TAG = "OldAppFileMigrationHelper";
        private string selbevio_path;
        private string audio_path;


        private static readonly Lazy<OldAppFileMigrationHelper> instance =
            new Lazy<OldAppFileMigrationHelper> (() => new OldAppFileMigrationHelper ());

        public static OldAppFileMigrationHelper Instance { get { return instance.Value; } }

        private OldAppFileMigrationHelper ()
        {
            var sdcard_path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            selbevio_path = Path.Combine (sdcard_path, "selbevio");
            audio_path = Path.Combine (selbevio_path, "audio");
        }

        private string MakeOldTrackPath (ObjectKey trackKey, long playbackKeyVersion)
        {
            // Drops the first character of the key's string form and appends the version, so a key
            // string "Xab12" with version 3 maps to audio/ab12.3.
            string key = trackKey.ToString ().Substring (1) + "." + playbackKeyVersion;
            return Path.Combine (audio_path, key);
        }

        /// <summary>
        /// Returns null when no old file exists; otherwise the caller owns the open read stream and
        /// must close it.
        /// </summary>
        public FileStream GetOldFileForTrack (ObjectKey trackKey, long playbackKeyVersion)
        {
            var path = MakeOldTrackPath (trackKey, playbackKeyVersion);
            if (!File.Exists (path))
                return null;
            return File.OpenRead (path);
        }

        public void RemoveOldFileForTrack (ObjectKey trackKey, long playbackKeyVersion)
        {
            var path = MakeOldTrackPath (trackKey, playbackKeyVersion);
            if (File.Exists (path))
            {
                try
                {
                    File.Delete (path);
                }
                catch (Exception e)
                {
                    Log.Error (TAG, e, "Failure to delete old audio at path ", path);
                }
            }
        }

        public void CleanUpOldFiles ()
        {
            if (Directory.Exists (selbevio_path) && Directory.Exists (audio_path))
            {
                Log.Warning (TAG, "About to remove old Selbevio app files at path {0}", audio_path);
                try
                {
                    // Deletes the parent folder recursively, not just the audio folder; failures
                    // are logged and swallowed, so callers cannot tell whether anything was
                    // removed.
                    Directory.Delete (selbevio_path, true);
                }
                catch (Exception e)
                {
                    Log.Error (TAG, e, "Failure to delete old selbevio directory");
                }
                Log.Warning (TAG, "Finished deleting old Selbevio app files");
            }
        }

        public bool CanMigrate ()
        {
            return Directory.Exists (selbevio_path) && Directory.Exists (audio_path);
        }

        private const int KILL_ITEM_LIMIT_PER_REPOMAN = 9;
        /// <summary>
        /// Deletes up to kill files from the audio folder and returns the bytes freed; with the
        /// default of 9 and 20 files present, 9 are deleted. An empty folder makes it remove the
        /// whole old folder and return 0, and any exception also returns 0, even after some files
        /// were deleted.
        /// </summary>
        public long RepoMan (int kill = KILL_ITEM_LIMIT_PER_REPOMAN)
        {
            long freed = 0;
            if (CanMigrate ())
            {
                try
                {
                    var files = Directory.GetFiles (audio_path);

                    if (files.Count () == 0)
                    {
                        Directory.Delete (selbevio_path, true);
                        return 0;
                    }
                    var count = 0;
                    foreach (var file in files)
                    {
                        if (File.Exists (file))
                        {
                            var fi = new FileInfo(file);
                            freed += fi.Length;
                            File.Delete (file);
                            ++count;
                        }
                        if (count >= kill)
                            break;
                    }
                    return freed;
                }
                catch (Exception e)
                {
                    Log.Error (TAG, e, "Could not repo");
                    return 0;
                }
            }
            return 0;
        }
    }
}
