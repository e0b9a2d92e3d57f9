/*
 * Names the kinds of transition available: none, or a slide up.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.Animations;

namespace Selbevio.UI.Android
{
	enum TransitionType
	{
		None,
		SlideUp,
	}
}
