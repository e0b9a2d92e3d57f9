namespace Selbevio.Modules
{
    // The implementation of a part that the platform provides (a navigation manager, a player...).
    public static class ImplementationContainer<T> where T : class
    {
        /// <summary>
        /// There is one slot per T. It is null until the platform sets it, so callers check for
        /// null.
        /// </summary>
        public static T Implementation { get; set; }
    }
}
