using System.ComponentModel;

namespace VelraTro.Caching
{
    /// <summary>
    /// Each kind carries a region name through its attribute; General maps to "Caching" and Token
    /// to "Token".
    /// </summary>
    public enum CacheType : int
    {
        /// <summary>
        /// 普通缓存.
        /// </summary>
        [Description("普通缓存")]
        [CacheRegion("Caching")]
        General = 0,

        /// <summary>
        /// 缓存访问令牌.
        /// </summary>
        [Description("缓存访问令牌")]
        [CacheRegion("Token")]
        Token = 1
    }

    /// <summary>
    /// None is used by the store helpers for entries without expiry; Absolute is used whenever an
    /// expiry span is supplied.
    /// </summary>
    public enum ExpirationMode
    {
        /// <summary>
        /// 默认.
        /// </summary>
        Default = 0,

        /// <summary>
        /// 不设置.
        /// </summary>
        None = 1,

        /// <summary>
        /// 滑动过期.
        /// </summary>
        Sliding = 2,

        /// <summary>
        /// 绝对过期.
        /// </summary>
        Absolute = 3
    }

    public enum ZeroExpirationMode
    {
        /// <summary>
        /// 默认.
        /// </summary>
        Default = 0,

        /// <summary>
        /// 不设置.
        /// </summary>
        None = 1
    }
}
