// Stand-in for android.text: text-change events, spans (kept with their place in the text), HTML as its text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Android.Text
{
    /// <summary>
    /// Holds text-change event data, text whose spans are kept as what, start and end, and HTML
    /// read down to plain text.
    /// </summary>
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

        // Each span: what it is, its start and its end (exclusive at both ends, as the app sets them).
        internal readonly List<Tuple<Java.Lang.Object, int, int>> Spans = new List<Tuple<Java.Lang.Object, int, int>> ();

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
            return Replace (text.Length, text.Length, value);
        }

        // The text between start and end replaced, with the spans of what replaces it; the spans after move.
        public SpannableStringBuilder Replace (int start, int end, Java.Lang.ICharSequence with)
        {
            var inserted = with == null ? "" : with.ToString ();
            int shift = inserted.Length - (end - start);
            Spans.RemoveAll (span => end > start && span.Item2 >= start && span.Item3 <= end);
            for (int i = 0; i < Spans.Count; i++)
                Spans [i] = Tuple.Create (Spans [i].Item1, Spans [i].Item2 >= end ? Spans [i].Item2 + shift : Spans [i].Item2,
                    Spans [i].Item3 > end || (Spans [i].Item3 == end && end > start) ? Spans [i].Item3 + shift : Spans [i].Item3);
            text.Remove (start, end - start).Insert (start, inserted);
            var source = with as SpannableStringBuilder;
            if (source != null)
                Spans.AddRange (source.Spans.Select (span => Tuple.Create (span.Item1, span.Item2 + start, span.Item3 + start)));
            return this;
        }

        public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // The flags are dropped here, whereas Android uses them to decide whether a span
            // widens when text is inserted at its edges.
            Spans.Add (Tuple.Create (what, start, end));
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
            // Android turns tags such as links and bold into spans; here every tag is removed and
            // no span is kept, so nothing read from HTML can be tapped.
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

        /// <summary>
        /// Empty here, whereas Android's version colours the text with the link colour and
        /// underlines it.
        /// </summary>
        public virtual void UpdateDrawState (TextPaint ds)
        {
        }
    }

    public class TextPaint : Android.Graphics.Paint
    {
        public bool UnderlineText { get; set; }
    }
}
