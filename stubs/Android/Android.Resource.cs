// Stand-in for Android's own resources (android.R) that the app names.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
