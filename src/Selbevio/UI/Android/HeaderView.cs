/*
 * A header bar that inflates its own layout and exposes a title, a logo, an action button and a
 * scope picker to a presenter it creates. The mode sets the title alignment and switches the logo
 * and background drawables by level. The scope button opens a single-choice dialog. Picking an
 * entry sets CurrentScope, which updates the button and raises ScopeChanged. ResetScopeButton
 * removes the handler stored by the most recent RegisterScopeButton, and DisposePresenter releases
 * the presenter.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;
using Hyena;

namespace Selbevio.UI.Android
{
    public class HeaderView : RelativeLayout, IHeaderView
    {
        private const string TAG = "HeaderView";

        /// <summary>
        /// Kept for later use by the scope dialog and the Cancel button's padding lookup.
        /// </summary>
        Context context;

        TextView title;
        ImageView logo;
        Button header_button;
        Button scope_button;

        HeaderPresenter presenter;
        EventHandler scope_handler;
        Action<ScopeAction> scope_changed;

        ScopeAction current_scope;

        public HeaderView(Context context) : base(context)
        {
            LoadLayout(context, null);
        }

        public HeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LoadLayout(context, attrs);
        }

        public HeaderView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            LoadLayout(context, attrs);
        }


        /// <summary>
        /// All three constructors end here. The presenter is created last, once the child views are
        /// found, because it is handed this view.
        /// </summary>
        private void LoadLayout(Context context, IAttributeSet attrs)
        {
            this.context = context;

            LayoutInflater inflater = LayoutInflater.From(context);
            inflater.Inflate(Resource.Layout.header_view, this, true);

            title = FindViewById<TextView>(Resource.Id.title);
            logo = FindViewById<ImageView>(Resource.Id.logo);
            header_button = FindViewById<Button>(Resource.Id.header_button);
            scope_button = FindViewById<Button>(Resource.Id.scope_button);

            logo.SetImageResource(Resource.Drawable.astromech);
            SetBackgroundResource(Resource.Drawable.action_bar_background);

            presenter = new HeaderPresenter(this);
        }

        public HeaderViewMode HeaderMode {
            get {
                // The mode is read back from the background drawable's level, so reading it
                // assumes a background is set.
                return (HeaderViewMode)Background.Level;
            }
            set {
                // Listen centers the title; every other mode aligns it left.
                if (value == HeaderViewMode.Listen) {
                    title.Gravity = GravityFlags.Center;
                } else {
                    title.Gravity = GravityFlags.Left;
                }

                if (logo != null)
                    logo.SetImageLevel((int)value);
                if (Background != null)
                    Background.SetLevel((int)value);
            }
        }

        /// <summary>
        /// Handlers attach straight to the button's Click, so the sender they receive is the
        /// button.
        /// </summary>
        public event EventHandler HeaderButtonActivated {
            add { header_button.Click += value; }
            remove { header_button.Click -= value; }
        }

        public event Action<ScopeAction> ScopeChanged {
            add { scope_changed += value; }
            remove { scope_changed -= value; }
        }

        public ScopeAction CurrentScope {
            get { return current_scope; }
            set {
                // Setting the current value again does nothing: the text is not updated and
                // ScopeChanged does not fire.
                if (current_scope == value)
                    return;

                current_scope = value;

                if (value != ScopeAction.None) {
                    string scope_title = ActionBarHelper.GetScopeTitle(value);
                    // Shows " <scope title> <down arrow>", including the leading space.
                    scope_button.Text = Vernacular.Catalog.Format(" {0} {1}", scope_title, Selbevio.Localization.SelbevioCatalog.DownArrowHead);
                    scope_button.Visibility = ViewStates.Visible;
                } else {
                    scope_button.Visibility = ViewStates.Gone;
                }

                // Fires only after the button has been updated for the new scope.
                if (scope_changed != null)
                    scope_changed(value);
            }
        }

        public void SetTitle(string title)
        {
            // The title and logo are shown one at a time: a non-null title, even an empty one,
            // hides the logo, and null brings the logo back.
            if (title != null) {
                this.title.Text = title;
                this.logo.Visibility = ViewStates.Gone;
                this.title.Visibility = ViewStates.Visible;
            } else {
                this.title.Visibility = ViewStates.Gone;
                this.logo.Visibility = ViewStates.Visible;
            }
        }

        public void SetHeaderButton (HeaderButton button)
        {
            ViewStates state = ViewStates.Visible;
            // The text stays null except for Cancel, so every other case clears earlier button
            // text. Only Cancel changes the padding.
            string title = null;

            switch (button)
            {
                case HeaderButton.None:
                    // None hides the button and leaves its background as it was.
                    state = ViewStates.Gone;
                    break;

                case HeaderButton.Done:
                    header_button.SetBackgroundResource(Resource.Drawable.header_button_blue);
                    break;

                case HeaderButton.Close:
                    header_button.SetBackgroundResource(Resource.Drawable.header_button_gray);
                    break;

                case HeaderButton.Edit:
                    header_button.SetBackgroundResource(Resource.Drawable.header_button_white);
                    break;

                case HeaderButton.Cancel:
                    int padding = context.Resources.GetDimensionPixelSize(Resource.Dimension.abc_action_bar_default_padding);
                    header_button.SetBackgroundResource(Resource.Drawable.header_button_security);
                    header_button.SetPadding(padding, padding, padding, padding);
                    title = Vernacular.Catalog.GetString("Cancel", null);
                    break;

                default:
                    // An unknown value is logged, and the button is still shown with whatever
                    // background it had before.
                    Hyena.Log.Warning(TAG, "Unknown Header Button: {0}", button);
                    break;
            }

            header_button.Text = title;
            header_button.Visibility = state;
        }

        public void RegisterScopeButton (IList<ScopeAction> actions, ScopeAction selected = ScopeAction.None)
        {
            // The item list is rebuilt on each tap, so the checked entry reflects CurrentScope at
            // that moment; -1 checks nothing when the current scope is not in the list.
            scope_handler = (sender, e) => {
                string[] items = new string[actions.Count];
                int checked_item = -1;
                for (int i = 0; i < actions.Count; i++)
                {
                    if (actions[i] == CurrentScope)
                        checked_item = i;
                    items[i] = ActionBarHelper.GetScopeTitle(actions[i]);
                }

                AlertDialog dialog =
                    new AlertDialog.Builder(context)
                        .SetCancelable(true)
                        .SetSingleChoiceItems(items, checked_item, (o, v) => {
                            // Which is the index that was tapped, so it selects the matching entry
                            // in actions.
                            CurrentScope = actions[v.Which];
                            (o as AlertDialog).Dismiss();
                        })
                        .Create();
                dialog.Show ();
            };

            // The handler is stored so ResetScopeButton can detach this same delegate.
            scope_button.Click += scope_handler;

            // Applies the initial selection through the setter, so the button shows and
            // ScopeChanged fires unless the value is unchanged.
            CurrentScope = selected;
        }

        public void DisposePresenter()
        {
            presenter.Dispose();
            presenter = null;
        }

        public void ResetScopeButton() {
            // Hides the button and raises ScopeChanged with None if a scope was active, before the
            // click handler is removed.
            CurrentScope = ScopeAction.None;
            scope_button.Click -= scope_handler;
        }
    }
}
