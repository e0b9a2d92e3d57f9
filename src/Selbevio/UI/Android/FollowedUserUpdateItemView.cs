/*
 * Builds a styled activity-feed line. The owner and each listed person become user link spans made
 * by the base class, and these replace the "{0}" and "{1}" markers in the template.
 */
using Android.Content;

using Selbevio.Data;

namespace Selbevio.UI.Android
{
    public class FollowedUserUpdateItemView : UpdateItemViewBase
    {
        public FollowedUserUpdateItemView(Context context, int resource) : base(context, resource)
        { }

        public void BuildUpdateText(string update_string_template, User owner, User[] people)
        {
            global::Android.Text.SpannableStringBuilder people_list = new global::Android.Text.SpannableStringBuilder();
            global::Android.Text.SpannableStringBuilder update_string = new global::Android.Text.SpannableStringBuilder(update_string_template);

            // Names are separated by ", " with nothing after the last one; for example, three
            // people give "A, B, C" and one person gives "A".
            for(int i = 0; i < people.Length; i++)
            {
                global::Android.Text.ISpannable person_spannable = CreateUserLinkSpan(people[i].Name, people[i].ObjectKey.ToString(),
                    0, people[i].Name.Length);
                people_list.Append(person_spannable);
                if(people.Length > 1 && i < people.Length - 1)
                {
                    people_list.Append(", ");
                }
            }

            global::Android.Text.ISpannable owner_spannable = CreateUserLinkSpan(owner.Name, owner.ObjectKey.ToString(), 0, owner.Name.Length);

            // Each pass searches again from the start after a replacement, so every occurrence of
            // the marker is replaced, each time with the same owner span.
            int index = update_string.ToString().IndexOf("{0}");
            while(index > -1)
            {
                // Replace takes start and end offsets, so index + 3 covers exactly the three
                // marker characters.
                update_string.Replace(index, index + 3, owner_spannable);
                index = update_string.ToString().IndexOf("{0}");
            }

            index = update_string.ToString().IndexOf("{1}");
            while(index > -1)
            {
                update_string.Replace(index, index + 3, people_list);
                index = update_string.ToString().IndexOf("{1}");
            }

            SetUpdateSpannable(update_string);
        }
    }
}
