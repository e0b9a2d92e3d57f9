/*
 * A WebView that shows the sign-up legal fine print as inline HTML. Every constructor runs the
 * same setup. The setup fetches localized strings, fills an HTML template with them and two link
 * URLs, loads the result and makes the background transparent. It also installs a client that
 * sends each link tap to an in-app web alert instead of navigating the view.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Webkit;

namespace Selbevio.UI.Android
{
    public class FinePrintWebView : WebView
    {
        public FinePrintWebView(Context context) : base(context)
        {
            this.PerformSetup ();
        }

        public FinePrintWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.PerformSetup ();
        }

        public FinePrintWebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.PerformSetup ();
        }

        void PerformSetup()
        {
            string signupFinePrintText = Vernacular.Catalog.GetString("By tapping Save you confirm that you agree to the", null);
            string paymentTermsText = Vernacular.Catalog.GetString("Payment Terms", null);
            string serviceTermsText = Vernacular.Catalog.GetString("Terms of Service", null);

            // Placeholders: {0} is the lead-in sentence, {1} and {2} are the terms-of-service URL
            // and label, {3} and {4} are the payment-terms URL and label, and {5} is the small
            // footer line.
            string markup =
                "<div style=\"background-color: transparent; text-align: center; color: #ff333333; font-size: 11pt;-webkit-tap-highlight-color: rgba(0, 0, 0, 0);\">" +
                    "{0} " +
                    "<ul style=\"list-style-type: none;\">" +
                    "<li><a href=\"{1}\">{2}</a></li>" +
                    "<li><a href=\"{3}\">{4}</a></li>" +
                    "</ul>" +
                    "<div style=\"font-size: 9pt;\">{5}</div>" +
                    "</div>";

            string signUpFinePrint = Vernacular.Catalog.Format(markup,
                signupFinePrintText,
                Selbevio.Localization.SelbevioCatalog.TermsOfServiceUrl, serviceTermsText,
                Selbevio.Localization.SelbevioCatalog.PaymentTermsUrl, paymentTermsText,
                "Sample Media, Inc. P.O. Box 123, Anytown, CA 90000");

            this.LoadData(signUpFinePrint, "text/html", "utf-8");
            // Color 0 is fully transparent ARGB, which matches the transparent background of the
            // markup.
            this.SetBackgroundColor(0);
            this.SetWebViewClient(new FinePrintWebViewClient());
        }

        class FinePrintWebViewClient : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                DialogManager.ShowWebAlert(null, url);
                // Returning true tells the WebView the URL was handled, so the fine print stays
                // loaded while the alert shows the link.
                return true;
            }
        }
    }
}
