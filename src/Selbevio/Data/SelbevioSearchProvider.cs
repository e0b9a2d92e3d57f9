/*
 * Serves search suggestions to the platform search UI as a content provider. Query takes the typed
 * text from the last URI path segment, asks the web service for matching names and returns them as
 * rows of an in-memory cursor. Insert, Update and Delete reject every call, so the provider is
 * read-only.
 */
using System;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;

using Hyena;
using Selbevio.Data.Models;

namespace Selbevio.Data
{
    [ContentProvider(new string[] { "br.com.oirdio.SearchSuggestions" }, Exported=true)]
    public class SelbevioSearchProvider: ContentProvider
    {
        const string TAG = "SelbevioSearchProvider";

        public override bool OnCreate ()
        {
            Log.Info(TAG, "Creating Search Provider");
            return true;
        }

        // The column order fixes the row layout built in Query: a numeric id, the text shown in
        // the suggestion list, and the value handed back to the searching activity as intent extra
        // data.
        readonly static string[] MatrixColumns = new string[] { "_id", SearchManager.SuggestColumnText1, SearchManager.SuggestColumnIntentExtraData };

        public override ICursor Query (Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var cursor = new MatrixCursor(MatrixColumns);

            var query = uri.LastPathSegment;
            try {
                // Any unmet condition, or a null reference while checking them, yields an empty
                // cursor rather than an error.
                if (!Session.IsAuthenticated || !Session.IsSelbevioServiceAccessible || string.IsNullOrEmpty(query))
                    return cursor;
            } catch(System.NullReferenceException) {
                return cursor;
            }

            int docid = 0;
            try {
                var list = Session.WebService.SearchSuggestions(query);
                if (list != null && list.IsLoaded) {
                    // The case-insensitive set drops repeated names, so "Rock" followed by "rock"
                    // gives one row, with the first spelling.
                    var set = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);

                    for (var i = 0; i < list.Count; i++) {
                        var obj = list[i];
                        var name = obj.Name;
                        if (set.Add (name)) {
                            // docid advances only for added rows, so ids run 0, 1, 2 with no gaps;
                            // the name fills both the text column and the extra-data column.
                            cursor.NewRow ()
                                .Add (docid++)
                                .Add (name)
                                .Add (name);
                        }
                    }
                }
            } catch(System.Exception ex) {
                // Rows already added before the failure are still returned.
                Log.Warning(TAG, ex, "Failed to grab suggestions");
            }

            return cursor;
        }

        public override string GetType (Android.Net.Uri uri)
        {
            return SearchManager.SuggestMimeType;
        }

        public override Android.Net.Uri Insert (Android.Net.Uri uri, ContentValues values)
        {
            throw new Java.Lang.UnsupportedOperationException ();
        }

        public override int Update (Android.Net.Uri uri, ContentValues values, string selection, string[] selectionArgs)
        {
            throw new Java.Lang.UnsupportedOperationException ();
        }

        public override int Delete (Android.Net.Uri uri, string selection, string[] selectionArgs)
        {
            throw new Java.Lang.UnsupportedOperationException ();
        }
    }
}
