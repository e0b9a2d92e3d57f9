// Stand-in for android.widget's text views, buttons and compound buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        public enum BufferType
        {
            Spannable = 1,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public ImeAction ActionId { get; private set; }
        }

        string text = "";

        public TextView (Context context) : base (context) { }

        public TextView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            text = ResourceTable.Text (Attribute (attrs, "text")) ?? "";
            Hint = ResourceTable.Text (Attribute (attrs, "hint"));
        }

        public TextView (Context context, IAttributeSet attrs, int defStyle) : this (context, attrs) { }
        public TextView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        // The spans of the text, as the last spanned text set left them.
        internal IList<Tuple<Java.Lang.Object, int, int>> Spans { get; private set; } = new Tuple<Java.Lang.Object, int, int> [0];

        public virtual string Text {
            get { return text; }
            set {
                var old = text;
                text = value ?? "";
                Spans = new Tuple<Java.Lang.Object, int, int> [0];
                var handler = TextChanged;
                if (handler != null && old != text)
                    handler (this, new TextChangedEventArgs (text, 0, old.Length, text.Length));
            }
        }

        public Java.Lang.ICharSequence TextFormatted {
            // The getter gives a plain string built from the text alone, so spans set through
            // TextFormatted are not returned; Android returns the CharSequence with its spans.
            get { return new Java.Lang.String (text); }
            set {
                Text = value == null ? null : value.ToString ();
                var spanned = value as SpannableStringBuilder;
                if (spanned != null)
                    Spans = spanned.Spans.ToArray ();
            }
        }

        public string Hint { get; set; }
        public Color TextColor { get; private set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Paint Paint { get; } = new Paint ();
        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; set; }

        /// <summary>
        /// The buffer type is ignored here, while Android uses it to choose the kind of buffer the
        /// text is stored in.
        /// </summary>
        public void SetText (Java.Lang.ICharSequence value, BufferType type)
        {
            TextFormatted = value;
        }

        public void SetTextColor (Color color)
        {
            TextColor = color;
        }

        /// <summary>
        /// The style argument is ignored in this stub; Android applies it to the typeface.
        /// </summary>
        public void SetTypeface (Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
        }

        /// <summary>
        /// These setters have empty bodies in this stub, so nothing is drawn, sized or stored,
        /// unlike Android, which sets the drawables, minimum width or height.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds (Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetMinWidth (int minpixels)
        {
        }

        public void SetHeight (int pixels)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText (Context context) : base (context) { }
        public EditText (Context context, IAttributeSet attrs) : base (context, attrs) { }
    }

    public class Button : TextView
    {
        public Button (Context context) : base (context) { }
        public Button (Context context, IAttributeSet attrs) : base (context, attrs) { }
    }

    public class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs (bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }

        bool is_checked;

        public CompoundButton (Context context) : base (context) { }

        public CompoundButton (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            is_checked = Attribute (attrs, "checked") == "true";
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked {
            get { return is_checked; }
            set {
                if (is_checked == value)
                    return;
                is_checked = value;
                var handler = CheckedChange;
                if (handler != null)
                    handler (this, new CheckedChangeEventArgs (value));
            }
        }

        public override bool PerformClick ()
        {
            // A disabled button is not toggled here; Android's CompoundButton toggles in
            // PerformClick without checking whether it is enabled.
            if (Enabled)
                Toggle ();
            return base.PerformClick ();
        }

        public virtual void Toggle ()
        {
            Checked = !Checked;
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton (Context context) : base (context) { }
        public RadioButton (Context context, IAttributeSet attrs) : base (context, attrs) { }

        // A radio button is checked by a tap, never unchecked by one.
        public override void Toggle ()
        {
            if (!Checked)
                Checked = true;
        }
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface ();
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        CenterHorizontal = 1,
        Center = 17
    }
}

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        public RadioGroup (Context context) : base (context) { }
        public RadioGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public void Check (int id)
        {
            var button = FindViewById<RadioButton> (id);
            if (button != null)
                button.Checked = true;
        }

        // Checking one of its buttons unchecks the others.
        public override void AddView (View child, int index)
        {
            base.AddView (child, index);
            var button = child as RadioButton;
            if (button != null)
                button.CheckedChange += (sender, e) => {
                    if (!e.IsChecked)
                        return;
                    for (int i = 0; i < ChildCount; i++) {
                        var other = GetChildAt (i) as RadioButton;
                        if (other != null && other != button)
                            other.Checked = false;
                    }
                };
        }
    }
}
