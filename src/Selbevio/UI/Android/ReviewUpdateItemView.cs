/*
 * An update item view that also shows review text, using a TextView found once the base
 * constructor has run.
 */
using Android.Content;
using Android.Widget;

namespace Selbevio.UI.Android
{
    public class ReviewUpdateItemView : UpdateWithSourcesItemView
    {
        private TextView review_textview;

        public ReviewUpdateItemView(Context context, int resource) : base(context, resource) {
            review_textview = FindViewById<TextView>(Resource.Id.review_text);
        }

        public void SetReview(string review)
        {
            review_textview.Text = review;
        }
    }
}
