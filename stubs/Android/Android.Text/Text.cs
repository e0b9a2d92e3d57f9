// Stand-in for android.text: text-change events, spans (kept as plain text), HTML as its text.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs (IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        Composing = 256
    }

    public class SpannableStringBuilder : Java.Lang.Object, ISpannable
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder ();

        public SpannableStringBuilder () { }

        public SpannableStringBuilder (string text)
        {
            this.text.Append (text);
        }

        public int Length () { return text.Length; }

        public SpannableStringBuilder Append (string value)
        {
            text.Append (value);
            return this;
        }

        public SpannableStringBuilder Append (Java.Lang.ICharSequence value)
        {
            text.Append (value == null ? null : value.ToString ());
            return this;
        }

        public SpannableStringBuilder Replace (int start, int end, Java.Lang.ICharSequence with)
        {
            text.Remove (start, end - start).Insert (start, with == null ? "" : with.ToString ());
            return this;
        }

        public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString ()
        {
            return text.ToString ();
        }
    }

    public class SpannableFactory : Java.Lang.Object
    {
        public static SpannableFactory Instance { get; } = new SpannableFactory ();

        public ISpannable NewSpannable (string source)
        {
            return new SpannableStringBuilder (source);
        }
    }

    public static class Html
    {
        public static ISpanned FromHtml (string source)
        {
            return new HtmlText (System.Net.WebUtility.HtmlDecode (Regex.Replace (source ?? "", "<br\\s*/?>", "\n").Replace ("</p>", "\n")));
        }

        sealed class HtmlText : Java.Lang.Object, ISpanned
        {
            readonly string text;

            public HtmlText (string html)
            {
                text = Regex.Replace (html, "<[^>]*>", "");
            }

            public override string ToString ()
            {
                return text;
            }
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod ();
    }
}

namespace Android.Text.Style
{
    public class TextAppearanceSpan : Java.Lang.Object
    {
        public TextAppearanceSpan (Android.Content.Context context, int appearance) { }
    }

    public abstract class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick (Android.Views.View widget);

        public virtual void UpdateDrawState (TextPaint ds)
        {
        }
    }

    public class TextPaint : Android.Graphics.Paint
    {
        public bool UnderlineText { get; set; }
        public Android.Graphics.Color Color { get; set; }
    }
}
