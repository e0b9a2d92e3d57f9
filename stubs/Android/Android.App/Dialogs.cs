// Stand-in for android.app's dialogs: shown over the activity, where the device prints them and presses
// their buttons.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        IDialogInterfaceOnCancelListener cancel_listener;

        public Dialog (Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }
        public bool IsShowing { get; private set; }
        internal bool Cancelable { get; private set; } = true;
        internal string TitleText { get; set; }
        internal View ContentView { get; set; }

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;

        public void SetCancelable (bool flag)
        {
            Cancelable = flag;
        }

        public void SetOnCancelListener (IDialogInterfaceOnCancelListener listener)
        {
            cancel_listener = listener;
        }

        public virtual void Show ()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            AndroidProcess.ShowDialog (this);
        }

        public void Dismiss ()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            AndroidProcess.RemoveDialog (this);
            var handler = DismissEvent;
            if (handler != null)
                handler (this, EventArgs.Empty);
        }

        public void Cancel ()
        {
            if (cancel_listener != null)
                cancel_listener.OnCancel (this);
            var handler = CancelEvent;
            if (handler != null)
                handler (this, EventArgs.Empty);
            Dismiss ();
        }
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        internal string [] Items;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal readonly SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> ();
        readonly Dictionary<int, Button> button_views = new Dictionary<int, Button> ();

        protected AlertDialog (Context context) : base (context)
        {
        }

        public Button GetButton (int whichButton)
        {
            if (!Buttons.ContainsKey (whichButton))
                return null;
            Button button;
            if (!button_views.TryGetValue (whichButton, out button))
                button_views [whichButton] = button = new Button (Context) { Text = Buttons [whichButton].Item1 };
            return button;
        }

        // The device's press on a button (DialogInterface.Button…) or a list item (0…).
        internal void Press (int which)
        {
            if (which < 0) {
                var button = GetButton (which);
                if (button != null && !button.Enabled)
                    return;
                var handler = Buttons [which].Item2;
                if (handler != null)
                    handler (this, new DialogClickEventArgs (which));
            } else if (ItemHandler != null) {
                ItemHandler (this, new DialogClickEventArgs (which));
            }
            Dismiss ();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder (Context context)
            {
                dialog = new AlertDialog (context);
            }

            public Builder SetTitle (string title) { dialog.TitleText = title; return this; }
            public Builder SetMessage (string message) { dialog.Message = message; return this; }
            public Builder SetCancelable (bool cancelable) { dialog.SetCancelable (cancelable); return this; }
            public Builder SetView (View view) { dialog.ContentView = view; return this; }
            public Builder SetOnCancelListener (IDialogInterfaceOnCancelListener listener) { dialog.SetOnCancelListener (listener); return this; }

            Builder Button (int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons [which] = Tuple.Create (text, handler);
                return this;
            }

            public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { return Button (DialogInterface.ButtonPositive, text, handler); }
            public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { return Button (DialogInterface.ButtonNegative, text, handler); }
            public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) { return Button (DialogInterface.ButtonNeutral, text, handler); }

            public Builder SetItems (string [] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.ItemHandler = handler;
                return this;
            }

            public Builder SetSingleChoiceItems (string [] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                // Same as SetItems in this stub: the checked item is ignored and a choice
                // dismisses the dialog. Android marks checkedItem and keeps the dialog open on a
                // choice.
                return SetItems (items, handler);
            }

            /// <summary>
            /// Each call returns the one dialog this builder filled, unlike Android, which makes a
            /// new dialog per call.
            /// </summary>
            public AlertDialog Create ()
            {
                return dialog;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog (Context context) : base (context)
        {
        }

        /// <summary>
        /// The style is ignored in this stub; Android switches between spinner and bar.
        /// </summary>
        public void SetProgressStyle (ProgressDialogStyle style)
        {
        }

        public void SetMessage (string message)
        {
            Message = message;
        }
    }
}

namespace Android.App
{
    // A date picker: the device sets its date with "dialog YYYY-MM-DD".
    public class DatePickerDialog : AlertDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs (DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; private set; }
        }

        internal readonly EventHandler<DateSetEventArgs> DateSet;
        internal DateTime Date;

        public DatePickerDialog (Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base (context)
        {
            DateSet = callBack;
            Date = new DateTime (year, monthOfYear + 1, dayOfMonth);
            TitleText = Date.ToString ("yyyy-MM-dd");
        }
    }
}
