namespace System
{
    /// <summary>
    /// A caching attribute which used to specify the corresponding cache region.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class CacheRegionAttribute : Attribute
    {
        /// <summary>
        /// Gets the cache region used to specify the corresponding cache manager.
        /// </summary>
        public string Region { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheRegionAttribute"/> with the specified cache region.
        /// </summary>
        /// <param name="region">The cache region instance used to specify the corresponding cache manager.</param>
        public CacheRegionAttribute(string region)
        {
            // The region is kept exactly as given, with no check for null or blank values.
            Region = region;
        }
    }
}
