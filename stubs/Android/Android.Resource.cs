// Stand-in for Android's own resources (android.R) that the app names.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Empty = 16908292;
            public const int Home = 16908332;
            public const int List = 16908298;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}
