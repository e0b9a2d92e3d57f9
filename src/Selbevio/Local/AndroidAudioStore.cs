/*
 * Extends the audio store so that tracks already saved in the older app layout are reused instead
 * of being downloaded again, and so that those old files are pruned when storage runs low. Before
 * each download, a matching old file is opened and served through the local HTTP proxy, and its
 * proxy URI replaces the track URI. Completion or failure then closes that stream, and the old
 * file is deleted only on success. local_stream holds the one old file being migrated between
 * those calls.
 */
using System;
using System.IO;
using Selbevio.Data;
using Selbevio.Net;
using Hyena;
using Vernacular;

namespace Selbevio.Local
{
    internal class AndroidAudioStore : AudioStore
    {
        private const string TAG = "AndroidAudioStore";
        /// <summary>
        /// Threshold in bytes (350 × 1024 × 1024); free space at or below it triggers pruning.
        /// </summary>
        private static readonly long REMAINING_BYTE_SIZE_OUTOFSPACE = 367001600; //350MB
        private Stream local_stream;

        protected override void OnFileStoreStateChanged (object sender, EventArgs e)
        {
            // Pruning runs only while old files remain, the store is available and the process is
            // not in the background.
            if (OldAppFileMigrationHelper.Instance.CanMigrate () && Store.Available && !Session.IsInBackgroundProcess)
            {
                var freeSpace = Store.FreeSpace;
                long freed = 0;
                if (freeSpace <= REMAINING_BYTE_SIZE_OUTOFSPACE)
                {
                    Log.Warning (TAG, "Removing old files to free up some space. Only {0} available.", freeSpace);
                    // The loop works on an estimate: each RepoMan call deletes up to nine old
                    // files and adds their sizes. For example, with 300 MB free and old files of
                    // 10 MB each, one pass adds 90 MB and the loop stops at 390 MB. The loop also
                    // stops as soon as RepoMan frees nothing.
                    do {
                        freed = OldAppFileMigrationHelper.Instance.RepoMan ();
                        freeSpace += freed;
                    } while (freeSpace <= REMAINING_BYTE_SIZE_OUTOFSPACE && freed > 0);
                    // Free space is read again because the estimate may not match the device; only
                    // a real result at or above the threshold leads to CheckStorageSpace(true).
                    freeSpace = Store.FreeSpace;
                    if (freeSpace < REMAINING_BYTE_SIZE_OUTOFSPACE)
                    {
                        Log.Warning (TAG, "Still not enough space after repo-man. Only {0} available.", freeSpace);
                    }
                    else
                    {
                        Store.CheckStorageSpace (true);
                    }
                }
            }
            base.OnFileStoreStateChanged (sender, e);
        }

        private void CheckMigrateOldFile ()
        {
            // Migration is skipped entirely when the track info is null or belongs to a different
            // key than the one being downloaded.
            if (DownloadingTrackInfo == null || DownloadingTrackInfo.TrackKey != DownloadingTrackKey) {
                Log.Error (TAG, "CheckMigrateOldFile called with incorrect downloading_track_info");
                return;
            }


            var fileStream = OldAppFileMigrationHelper.Instance.GetOldFileForTrack (
                DownloadingTrackInfo.TrackKey, DownloadingTrackInfo.PlaybackKeyVersion);
            if (fileStream != null)
            {

                AudioStreamHttpProxy.Instance.SendChunked = false;
                AudioStreamHttpProxy.Instance.Start ();

                if (local_stream != null)
                {
                    Log.Warning (TAG, "Existing local_stream found during migration. Unexpected.");
                    local_stream.Close ();
                }
                local_stream = fileStream;
                var track_uri = AudioStreamHttpProxy.Instance.RegisterStream (DownloadingTrackInfo.TrackKey,
                    fileStream, (int) fileStream.Length, true);
                DownloadingTrackInfo.TrackUri = track_uri;
            }
        }

        private void FinishedMigratingOldFile (bool delete)
        {
            if (local_stream != null)
            {
                local_stream.Close ();
                local_stream = null;
                if (delete)
                {
                    if (DownloadingTrackInfo != null)
                    {
                        OldAppFileMigrationHelper.Instance.RemoveOldFileForTrack (DownloadingTrackInfo.TrackKey,
                            DownloadingTrackInfo.PlaybackKeyVersion);
                    }
                    else
                    {
                        Log.Error (TAG, "Could not remove old file, as no track info was found");
                    }
                }
            }
        }

        protected override void StartAudioDownload ()
        {
            // This runs before the base download starts, so TrackUri already points at the proxied
            // old file when one exists.
            CheckMigrateOldFile ();
            base.StartAudioDownload ();
        }

        protected override void OnDownloadCompleted ()
        {
            const bool delete_old_file = true;
            FinishedMigratingOldFile (delete_old_file);
            base.OnDownloadCompleted ();
        }

        protected override void OnDownloadFailed (bool tryAgain)
        {
            const bool delete_old_file = false;
            FinishedMigratingOldFile (delete_old_file);
            base.OnDownloadFailed (tryAgain);
        }
    }
}
