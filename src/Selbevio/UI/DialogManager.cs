/*
 * Describes dialogs as plain data and sends every request to show, cancel or purge one through a
 * static facade to the platform implementation held by ImplementationContainer. Callers build a
 * map from DialogButtonType to a title and an Activated handler, and may add input fields. The
 * platform reports a press with DialogButtonEventArgs, which carries the platform's own button
 * number and the field values by name. The Show overloads fill missing buttons and fields with
 * null and default canCancel to true, and they all end in the five-argument Show. Each call looks
 * the implementation up again, so one must be registered before any dialog is shown.
 */
using System;
using System.Collections.Generic;
using Selbevio.Modules;

namespace Selbevio.UI
{
    public enum DialogType
    {
        Alert,
        Progress,
        WebAlert
    }

    // A dialog's buttons. A platform shows at most three: the positive one (OK), the neutral
    // one (Apply) and the negative one (Cancel).
    public enum DialogButtonType
    {
        /// <summary>
        /// The numbers are fixed, so reordering the members doesn't change them. They are not the
        /// platform's numbers, which reach handlers as DialogButtonEventArgs.Which.
        /// </summary>
        OK = 0,
        Apply = 1,
        Cancel = 2
    }

    public class DialogButtonEventArgs : EventArgs
    {
        public DialogButtonEventArgs (int which, IDictionary<string, string> values)
        {
            Which = which;
            Values = values;
        }

        // The platform's number for the button (-1 for the positive one on Android).
        public int Which { get; private set; }
        /// <summary>
        /// Input field values, keyed by each field's Name, as the platform reports them.
        /// </summary>
        public IDictionary<string, string> Values { get; private set; }
    }

    public class DialogButtonAttributes
    {
        public string Title { get; set; }
        /// <summary>
        /// Runs when this button is pressed. One handler can serve several buttons and tell them
        /// apart by Which, as the sign-in terms dialog does.
        /// </summary>
        public EventHandler<DialogButtonEventArgs> Activated { get; set; }
    }

    public class DialogInputField
    {
        public string Name { get; set; }
        public string Hint { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Snapshot of a dialog as CurrentDialogInfo exposes it. The setters are private, but the
    /// buttons dictionary and field list are stored as given, so later changes by the caller show
    /// through.
    /// </summary>
    public class DialogInfo
    {
        public DialogInfo (DialogType type, string title, string message, IDictionary<DialogButtonType, DialogButtonAttributes> buttons,
            IList<DialogInputField> inputFields, bool canCancel)
        {
            DialogType = type;
            Title = title;
            Message = message;
            Buttons = buttons;
            InputFields = inputFields;
            CanCancel = canCancel;
        }

        public DialogType DialogType { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public IDictionary<DialogButtonType, DialogButtonAttributes> Buttons { get; private set; }
        public IList<DialogInputField> InputFields { get; private set; }
        public bool CanCancel { get; private set; }
    }

    public abstract class DialogManagerImplementationBase
    {
        public abstract DialogInfo CurrentDialogInfo { get; }
        public abstract void Show (string title, string message, IDictionary<DialogButtonType, DialogButtonAttributes> buttons, IList<DialogInputField> input_fields, bool canCancel);
        public abstract void ShowProgress (string title);
        public abstract void ShowProgress (string title, int progress);
        public abstract void ShowWebAlert (string title, string url, IDictionary<DialogButtonType, DialogButtonAttributes> buttons);
        public abstract void Cancel ();
        public abstract void Hide ();
        public abstract void Purge ();
        public abstract void Redisplay ();
    }

    public static class DialogManager
    {
        /// <summary>
        /// Read on every call rather than cached, so whatever implementation is registered at the
        /// moment of the call is the one used.
        /// </summary>
        static DialogManagerImplementationBase Implementation {
            get { return ImplementationContainer<DialogManagerImplementationBase>.Implementation; }
        }

        public static void Show (string title, string message, bool canCancel = true)
        {
            // Passes null for both buttons and input fields; what is shown then is up to the
            // implementation.
            Show (title, message, null, null, canCancel);
        }

        public static void Show (string title, string message, IDictionary<DialogButtonType, DialogButtonAttributes> buttons, bool canCancel = true)
        {
            Show (title, message, buttons, null, canCancel);
        }

        public static void Show (string title, string message, IDictionary<DialogButtonType, DialogButtonAttributes> buttons, IList<DialogInputField> inputFields, bool canCancel)
        {
            Implementation.Show (title, message, buttons, inputFields, canCancel);
        }

        public static void ShowProgress (string title)
        {
            Implementation.ShowProgress (title);
        }

        /// <summary>
        /// A null buttons map is passed through unchanged.
        /// </summary>
        public static void ShowWebAlert (string title, string url, IDictionary<DialogButtonType, DialogButtonAttributes> buttons = null)
        {
            Implementation.ShowWebAlert (title, url, buttons);
        }

        public static void Cancel ()
        {
            Implementation.Cancel ();
        }

        public static void Purge ()
        {
            Implementation.Purge ();
        }
    }
}
