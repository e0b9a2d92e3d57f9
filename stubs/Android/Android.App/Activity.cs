// Stand-in for android.app.Activity: its lifecycle is driven by the process's ActivityStack.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class Activity : ContextThemeWrapper
    {
        ActionBar action_bar;
        string title;
        internal readonly List<View> ContextMenuViews = new List<View> ();
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Menu OptionsMenu;

        public Intent Intent { get; set; }
        public Android.Media.Stream VolumeControlStream { get; set; }
        public bool IsFinishing { get; internal set; }
        public Window Window { get; private set; }

        public IWindowManager WindowManager {
            get { return (IWindowManager) GetSystemService (WindowService); }
        }

        public Activity ()
        {
            Window = new Window (this);
        }

        public virtual ActionBar ActionBar {
            get { return Window.HasActionBar ? action_bar ?? (action_bar = new ActionBar (this)) : null; }
        }

        public LayoutInflater LayoutInflater {
            get { return LayoutInflater.From (this); }
        }

        public MenuInflater MenuInflater {
            get { return new MenuInflater (this); }
        }

        public ComponentName ComponentName {
            get { return new ComponentName (PackageName, GetType ().FullName); }
        }

        public string Title {
            get { return title ?? AndroidProcess.Label (GetType ()); }
            set { title = value; }
        }

        // protected internal: the ActivityStack drives them; the app overrides them as protected.
        protected internal virtual void OnCreate (Bundle savedInstanceState) { }
        protected internal virtual void OnStart () { }
        protected internal virtual void OnRestart () { }
        protected internal virtual void OnResume () { }
        protected internal virtual void OnPause () { }
        protected internal virtual void OnStop () { }
        protected internal virtual void OnDestroy () { }
        protected internal virtual void OnNewIntent (Intent intent) { }
        protected internal virtual void OnSaveInstanceState (Bundle outState) { }
        protected internal virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed ()
        {
            Finish ();
        }

        public virtual bool OnCreateOptionsMenu (IMenu menu) { return true; }
        public virtual bool OnPrepareOptionsMenu (IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected (IMenuItem item) { return false; }
        public virtual void OnCreateContextMenu (IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected (IMenuItem item) { return false; }
        public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }

        public virtual bool OnSearchRequested ()
        {
            AndroidProcess.SearchRequested (this);
            return true;
        }

        /// <summary>
        /// Always true in this stub; Android returns false for a feature it does not support.
        /// </summary>
        public bool RequestWindowFeature (WindowFeatures featureId)
        {
            Window.RequestFeature (featureId);
            return true;
        }

        public virtual void SetContentView (int layoutResID)
        {
            Window.SetContentView (LayoutInflater.Inflate (layoutResID, null));
        }

        public virtual void SetContentView (View view)
        {
            Window.SetContentView (view);
        }

        public View FindViewById (int id)
        {
            return Window.FindViewById (id);
        }

        public T FindViewById<T> (int id) where T : View
        {
            return Window.FindViewById (id) as T;
        }

        public virtual void Finish ()
        {
            ActivityStack.Finish (this);
        }

        public void SetResult (Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void RegisterForContextMenu (View view)
        {
            // Only records the view in this stub; Android sets the activity as the view's
            // context-menu listener.
            ContextMenuViews.Add (view);
        }

        public void OpenContextMenu (View view)
        {
            ActivityStack.OpenContextMenu (this, view, null);
        }

        /// <summary>
        /// No animation runs in this stub; Android plays the given transition.
        /// </summary>
        public void OverridePendingTransition (int enterAnim, int exitAnim)
        {
        }
    }
}
