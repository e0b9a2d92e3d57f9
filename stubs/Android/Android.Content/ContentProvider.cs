// Stand-in for android.content's content providers and resolver, and android.database's cursors.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Database;
using Android.Runtime;

namespace Android.Content
{
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ContentProviderAttribute : Attribute
    {
        public ContentProviderAttribute (string [] authorities)
        {
            Authorities = authorities;
        }

        public string [] Authorities { get; private set; }
        public bool Exported { get; set; }
    }

    public class ContentValues : Java.Lang.Object
    {
    }

    public abstract class ContentProvider : Java.Lang.Object
    {
        public abstract bool OnCreate ();
        public abstract ICursor Query (Android.Net.Uri uri, string [] projection, string selection, string [] selectionArgs, string sortOrder);
        public abstract string GetType (Android.Net.Uri uri);
        public abstract Android.Net.Uri Insert (Android.Net.Uri uri, ContentValues values);
        public abstract int Update (Android.Net.Uri uri, ContentValues values, string selection, string [] selectionArgs);
        public abstract int Delete (Android.Net.Uri uri, string selection, string [] selectionArgs);
    }

    // Finds the provider of a content:// URI's authority among the app's.
    public class ContentResolver : Java.Lang.Object
    {
        public ICursor Query (Android.Net.Uri uri, string [] projection, string selection, string [] selectionArgs, string sortOrder)
        {
            var provider = AndroidProcess.Provider (uri.ToString ().Split ('/') [2]);
            return provider == null ? null : provider.Query (uri, projection, selection, selectionArgs, sortOrder);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject, IDisposable
    {
        bool MoveToPosition (int position);
        string GetString (int columnIndex);
        int GetColumnIndex (string columnName);
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        public class RowBuilder : Java.Lang.Object
        {
            readonly List<object> row;

            internal RowBuilder (List<object> row)
            {
                this.row = row;
            }

            /// <summary>
            /// No column count is checked here. Android throws once a row has a value for every
            /// column, and its unset values read as null, where GetString here throws.
            /// </summary>
            public RowBuilder Add (object columnValue)
            {
                row.Add (columnValue);
                return this;
            }
        }

        readonly string [] columns;
        readonly List<List<object>> rows = new List<List<object>> ();
        int position = -1;

        public MatrixCursor (string [] columnNames)
        {
            columns = columnNames;
        }

        public RowBuilder NewRow ()
        {
            var row = new List<object> ();
            rows.Add (row);
            return new RowBuilder (row);
        }

        /// <summary>
        /// Android clamps an out-of-range position to -1 or the row count; here it is stored as
        /// given.
        /// </summary>
        public bool MoveToPosition (int position)
        {
            this.position = position;
            return position >= 0 && position < rows.Count;
        }

        public string GetString (int columnIndex)
        {
            var value = rows [position] [columnIndex];
            return value == null ? null : value.ToString ();
        }

        public int GetColumnIndex (string columnName)
        {
            return Array.IndexOf (columns, columnName);
        }
    }
}
