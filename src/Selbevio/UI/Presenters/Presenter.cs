using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.Net;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.UI.Presenters
{
    // Drives a view: fills it, answers its events, and lets go of it when disposed.
    public abstract class Presenter<TView> : IDisposable where TView : class
    {
        /// <summary>
        /// Cleanups run in the order they were added, once each.
        /// </summary>
        readonly List<Action> cleanups = new List<Action> ();

        protected Presenter (TView view)
        {
            View = view;
        }

        /// <summary>
        /// View is null after Dispose, and every callback must check it, directly or through
        /// ForView.
        /// </summary>
        protected TView View { get; private set; }

        // Runs when the presenter is disposed: the unsubscriptions of what it subscribed to.
        protected void OnDispose (Action cleanup)
        {
            cleanups.Add (cleanup);
        }

        // A service callback that does nothing once the view has gone.
        protected SelbevioResultCallback<T> ForView<T> (Action<SelbevioResult<T>> callback)
        {
            // Once the view has gone, the result is dropped rather than kept for later.
            return result => {
                if (View != null)
                    callback (result);
            };
        }

        // The models the keys name, as the service describes them; done, while the view is there, is told
        // whether the service answered.
        protected void LoadModels (string keys, Action<bool> done)
        {
            // Each item goes through ModelFactory.FromJson, and the models it returns are not kept
            // here.
            Session.WebService.Call ("get", SelbevioService.Args ("keys", keys), o => (JsonArray) o, ForView<JsonArray> (result => {
                if (result.Result != null)
                    foreach (var json in result.Result)
                        ModelFactory.FromJson ((JsonObject) json);
                // After Dispose, done is never called at all.
                done (result.Result != null);
            }));
        }

        public virtual void Dispose ()
        {
            foreach (var cleanup in cleanups)
                cleanup ();
            // A second Dispose finds no cleanups left and runs nothing.
            cleanups.Clear ();
            View = null;
        }

        protected static ObjectKey UserKey (string key)
        {
            // A null or empty key stands for the current user when there is one; otherwise it is
            // used as given.
            return String.IsNullOrEmpty (key) && Session.CurrentUser != null ? Session.CurrentUser.ObjectKey : new ObjectKey (key);
        }

        protected static bool IsCurrentUser (User user)
        {
            // user must not be null.
            return Session.CurrentUser != null && Session.CurrentUser.ObjectKey == user.ObjectKey;
        }

        // A message about another user, by their first name.
        protected static string Named (User user, string message)
        {
            // The message's form follows the user, and {0} becomes their first name.
            return Catalog.Format (Catalog.GetGenderString (user, message), user.FirstName);
        }

        // Where the service can't be reached, a source opens with what is synced of it.
        protected static void OpenSynced (Source source)
        {
            // The extra holds the bool's text, "True" or "False".
            NavigationManager.Navigate (source, new Dictionary<string, string> {
                { NavigationManager.EXTRAS_SYNCED_ONLY, (!Session.IsSelbevioServiceAccessible).ToString () }
            });
        }

        // A service call, or where the service can't be reached (not accessible, or the call fails with
        // a network error), what the device holds.
        protected static void CallOrOffline<T> (Action<SelbevioResultCallback<T>> call, Func<T> offline, SelbevioResultCallback<T> callback)
        {
            // Only the "network" error code falls back to the device's data; any other error
            // passes through. offline runs only when the answer arrives.
            SelbevioResultCallback<T> answer = result => callback (result.ErrorCode == "network" ? new SelbevioResult<T> (offline ()) : result);
            if (Session.IsSelbevioServiceAccessible)
                call (answer);
            else
                answer (new SelbevioResult<T> ("network", null));
        }

        protected static void ShowError<T> (SelbevioResult<T> result)
        {
            // A network error gets the connection message; any other error shows the service's
            // message, or a general one if there is none.
            DialogManager.Show (Catalog.GetString ("Error"), result.ErrorCode == "network"
                ? Catalog.GetString ("[product_name] is not accessible at this time, check that you have a network connection and try again.")
                : result.ErrorMessage ?? Catalog.GetString ("An error occurred, please try again."));
        }
    }

    // A list the service hands out a page at a time: the first page on start and reload, the
    // next one when the view asks for more. A tapped item opens its screen; an item's action
    // button adds it to or removes it from the collection.
    public abstract class ListPresenter<T, TView> : Presenter<TView> where TView : class, IListModelView<T> where T : ObjectModel
    {
        /// <summary>
        /// For example, with 50 items already shown, the next load asks for items 50 to 74.
        /// </summary>
        const int PAGE_SIZE = 25;
        ListModel<T> list;
        /// <summary>
        /// This stops a second scroll load from starting while one is in flight. Reload doesn't
        /// check it.
        /// </summary>
        bool loading;
        /// <summary>
        /// This is raised by each reload, and a page answer that carries an older value is dropped.
        /// </summary>
        int generation;

        protected ListPresenter (TView view) : base (view)
        {
            view.LoadActivated += OnLoadActivated;
            view.ItemActivated += OnItemActivated;
            view.ItemActionActivated += OnItemActionActivated;
            view.CollectionChanged += OnCollectionChanged;
            OnDispose (() => {
                view.LoadActivated -= OnLoadActivated;
                view.ItemActivated -= OnItemActivated;
                view.ItemActionActivated -= OnItemActionActivated;
                view.CollectionChanged -= OnCollectionChanged;
            });
        }

        protected ListModel<T> List { get { return list; } }

        // Loads a page of the list.
        protected abstract void LoadPage (int start, int count, SelbevioResultCallback<ListModel<T>> callback);

        protected virtual string EmptyText { get { return Catalog.GetString ("Nothing here yet"); } }

        void OnLoadActivated (object sender, ListLoadType type)
        {
            // A reload always runs. More items load only once a first page is in, while more
            // remain and no load is running.
            if (type == ListLoadType.Reload)
                Reload ();
            else if (list != null && list.HasMore && !loading)
                Load (list.Count);
        }

        // A reload supersedes the loads before it: their pages are dropped when they come.
        protected void Reload ()
        {
            generation++;
            // With list null, the next page's answer replaces the list instead of adding to it.
            list = null;
            View.State = ListViewState.Loading;
            Load (0);
        }

        void Load (int start)
        {
            int current = generation;
            loading = true;
            View.ShowScrollLoadingIndicator = start > 0;
            LoadPage (start, PAGE_SIZE, ForView<ListModel<T>> (result => {
                // A dropped page leaves loading as it is, for the current load to clear.
                if (current != generation)
                    return;
                loading = false;
                View.ShowScrollLoadingIndicator = false;
                if (result.Result == null) {
                    View.State = ListViewState.Error;
                    View.SetEmptyText (Catalog.GetString ("Error"), Catalog.GetString ("An error occurred, please try again."));
                    return;
                }
                if (list == null) {
                    list = result.Result;
                    View.SetList (list, HeaderSource);
                } else {
                    // The total count is taken from the newest page.
                    list.TotalCount = result.Result.TotalCount;
                    list.AddRange (result.Result);
                    View.AddRangeToList (result.Result);
                }
                View.State = list.Count == 0 ? ListViewState.Empty : ListViewState.Loaded;
                if (list.Count == 0)
                    View.SetEmptyText (EmptyText, null);
            }));
        }

        protected virtual Source HeaderSource { get { return null; } }

        // The user's collection has changed: a list of what it holds loads again.
        protected virtual void OnCollectionChanged (object sender, ListModel<T> changed)
        {
        }

        protected virtual void OnItemActivated (object sender, int index, T item)
        {
            if (item != null)
                NavigationManager.Navigate (item);
        }

        protected virtual void OnItemActionActivated (object sender, int index, T item)
        {
            var source = item as Source;
            // Artists have no collection toggle here.
            if (source != null && !(source is Artist))
                SourceContext.ToggleCollection (source);
        }

        // Tracks of the list play from the tapped one (a track may stand in the list more than once).
        protected void PlayFrom (Source context, int index)
        {
            var tracks = list.OfType<Track> ().ToList ();
            var track = list [index] as Track;
            // The start index counts only the tracks before the tapped row. For example, in
            // [album, track, track], tapping index 2 starts at 1. With no context, the tapped
            // track is the context.
            SourceContext.Play (context ?? track, tracks.Select (t => t.ObjectKey).ToList (), list.Take (index).OfType<Track> ().Count ());
        }

        // A page from a service call that returns {"items": [...], "total": N}.
        protected static void Page (string method, JsonObject args, int start, int count, SelbevioResultCallback<ListModel<T>> callback, bool own = false)
        {
            Session.WebService.GetList<T> (method, args, start, count, callback, own);
        }

        // A page of synced content: the service's, or where the service can't be reached, all of
        // what the offline store holds.
        protected static void SyncedPage (string method, JsonObject args, int start, int count, Func<IEnumerable<T>> offline,
            SelbevioResultCallback<ListModel<T>> callback, bool own = false)
        {
            // Offline, start and count are not applied.
            CallOrOffline (answer => Page (method, args, start, count, answer, own), () => new ListModel<T> (offline ()), callback);
        }
    }
}
