namespace System
{
    /// <summary>
    /// Defines a customized cache attribute which used to read and write cache data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public abstract class CacheReadReadWriteAttribute : CacheAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheReadReadWriteAttribute"/> class.
        /// </summary>
        protected CacheReadReadWriteAttribute() : base() { }
    }
}
