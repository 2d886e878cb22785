/*
 * Builds and resolves the cache identity of an intercepted method call: a region string made of
 * namespace, class and method name, and a parenthesised key made from argument values. Keys come
 * from serializing the arguments in order, from matching a caching method's parameter names
 * against the service method, or from filling `{name}` or `{name.Prop}` placeholders in a format
 * string. Every argument value goes through GetArgumentValue, so the text form is the same on all
 * paths. GetCachingMethod and GetInterface find the method that carries CachingAttribute, and
 * GetCacheManager resolves the ICache instance once and keeps it for the process.
 */
using VelraTro.DynamicProxy;
using VelraTro.Model;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace VelraTro.Caching
{
    internal static class CacheHelper
    {
        private const string _cacheKeySeparator = ":";
        /// <summary>
        /// Static and shared by all service providers; it is filled by the first call to
        /// GetCacheManager that resolves a non-null ICache.
        /// </summary>
        private static ICache _cacheManager;

        /// <summary>
        /// Only the first successful resolve hits the container; later calls return the stored
        /// instance, whichever provider they pass. A null resolve leaves the field empty, so the
        /// next call tries again.
        /// </summary>
        internal static ICache GetCacheManager(this IServiceProvider service)
        {
            if (_cacheManager is null)
            {
                _cacheManager = service.GetService<ICache>();
            }
            return _cacheManager;
        }

        internal static string GetCacheRegion(this MethodInfo method)
        {
            return GetCacheRegion(method.ReflectedType.Namespace, method.ReflectedType.Name, method.Name);
        }

        /// <summary>
        /// The separator goes at index 0, so for example ("App.Services", "UserService", "GetUser")
        /// gives "App.Services:UserService:GetUser".
        /// </summary>
        internal static string GetCacheRegion(string @namespace, string className, string methodName)
        {
            return string.Format("{1}{0}{2}{0}{3}", _cacheKeySeparator, @namespace, className, methodName);
        }

        /// <summary>
        /// Uses every intercepted argument in call order, e.g. arguments 1 and "x" give the key
        /// (1,"x").
        /// </summary>
        internal static string GenerateCacheKey(this InterceptorContext context)
        {
            IList<string> text = FormatArgumentsToPartOfCacheKey(context.Parameters);
            return GenerateCacheKey(text);
        }
        /// <summary>
        /// Returns the key together with the raw values that went into it, in order of resolution.
        /// There are three cases: no method or no parameters gives "()"; an empty format gives the
        /// key by parameter name; any other format gives the key from placeholders.
        /// </summary>
        internal static (string key, object[] args) GenerateCacheKey(this InterceptorContext context, MethodInfo method, string format)
        {
            var args = new List<object>();
            object arg;
            string key = string.Empty;
            // The pattern also binds @params, which the branches below use only when there is at
            // least one parameter.
            if (method is null || method.GetParameters() is not (var @params and { Length: > 0 }))
            {
                key = GenerateCacheKey();
            }
            else if (string.IsNullOrWhiteSpace(format))
            {
                var values = new List<string>();
                ParameterInfo[] pInfos = context.ServiceMethod.GetParameters();
                IDictionary<string, object> argumentProperties = default;
                // Each parameter of the given method is looked up by name, ignoring case, among
                // the service method's parameters. Its value is read from the argument at that
                // parameter's position.
                foreach (var param in @params)
                {
                    var pInfo = pInfos.FirstOrDefault(p => p.Name.Equals(param.Name, StringComparison.OrdinalIgnoreCase));
                    if (pInfo is null)
                    {
                        // When the name is not a service parameter, the first argument whose type
                        // is not scalar is turned into a property dictionary once. The dictionary
                        // is reused for the remaining unmatched names.
                        if (argumentProperties is null && pInfos is not null && pInfos.Length > 0)
                        {
                            var p = pInfos?.FirstOrDefault(p => !p.ParameterType.IsBaseType());
                            if (p is not null)
                            {
                                argumentProperties = new RouteValueDictionary(context.Parameters.GetValue(p.Position));
                            }
                        }

                        if (argumentProperties is not null && argumentProperties.ContainsKey(param.Name))
                        {
                            arg = argumentProperties[param.Name];
                            values.Add(GetArgumentValue(arg));
                            args.Add(arg);
                        }
                        else
                        {
                            // The name is found neither as a parameter nor as a property, so it
                            // counts as null and adds "<Null>" to the key.
                            arg = null;
                            values.Add(GetArgumentValue(arg));
                            args.Add(arg);
                        }
                    }
                    else
                    {
                        arg = context.Parameters.GetValue(pInfo.Position);
                        values.Add(GetArgumentValue(arg));
                        args.Add(arg);
                    }
                }
                key = GenerateCacheKey(values);
            }
            else
            {
                var builder = new StringBuilder();
                builder.Append('(');
                string keyStr = format;
                ParameterInfo[] pInfos = context.ServiceMethod.GetParameters();

                // Check parameters
                var rgx = new Regex(@"\{(?<param>[\w\.]+?)\}", RegexOptions.Compiled);
                // If the format has no placeholders, or the service method takes no parameters,
                // the format text is used as it stands, e.g. "all" becomes "(all)".
                if (rgx.IsMatch(format) && pInfos is not null && pInfos.Length > 0)
                {
                    int splitIndex = 0;
                    string curParam, nextParam;
                    int depth = 0;
                    object current;
                    ParameterInfo pInfo;
                    string field;
                    // Keyed case-insensitively, so a placeholder that appears twice in the format
                    // is resolved once and adds one entry to args.
                    IDictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    IDictionary<string, object> currentProperties;
                    IDictionary<string, object> argumentProperties = default;
                    foreach (Match item in rgx.Matches(format))
                    {
                        if (item.Success)
                        {
                            curParam = item.Groups["param"].Value.Trim();
                            if (!values.ContainsKey(curParam))
                            {
                                nextParam = curParam;
                                depth = 0;
                                current = null;
                                currentProperties = null;
                                // Walks the dotted path one segment at a time. At depth 0 the
                                // segment names a parameter; deeper segments name properties of
                                // the object reached so far. A null or scalar value ends the walk
                                // early, and that value is used.
                                while (!string.IsNullOrWhiteSpace(nextParam))
                                {
                                    splitIndex = nextParam.IndexOf('.');
                                    if (splitIndex > 0)
                                    {
                                        field = nextParam.Substring(0, splitIndex);
                                        nextParam = nextParam.Remove(0, splitIndex + 1).Trim('.');
                                    }
                                    else
                                    {
                                        field = nextParam.Trim('.');
                                        nextParam = string.Empty;
                                    }
                                    if (depth == 0)
                                    {
                                        pInfo = pInfos.FirstOrDefault(p => p.Name.Equals(field, StringComparison.OrdinalIgnoreCase));
                                        if (pInfo is null)
                                        {
                                            // An unknown name with no dots falls back to the
                                            // properties of the first non-scalar argument, as in
                                            // the by-name branch above. An unknown name with dots
                                            // resolves to null.
                                            if (string.IsNullOrWhiteSpace(nextParam))
                                            {
                                                if (argumentProperties is null && pInfos is not null && pInfos.Length > 0)
                                                {
                                                    var p = pInfos?.FirstOrDefault(p => !p.ParameterType.IsBaseType());
                                                    if (p is not null)
                                                    {
                                                        argumentProperties = new RouteValueDictionary(context.Parameters.GetValue(p.Position));
                                                    }
                                                }

                                                if (argumentProperties is not null && argumentProperties.ContainsKey(field))
                                                {
                                                    arg = argumentProperties[field];
                                                    values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                                    args.Add(arg);
                                                    break;
                                                }
                                                else
                                                {
                                                    arg = null;
                                                    values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                                    args.Add(arg);
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                arg = null;
                                                values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                                args.Add(arg);
                                                break;
                                            }
                                        }
                                        current = context.Parameters.GetValue(pInfo.Position);
                                        if (current is null)
                                        {
                                            arg = null;
                                            values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                            args.Add(arg);
                                            break;
                                        }
                                        if (current.GetType().IsBaseType())
                                        {
                                            arg = current;
                                            values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                            args.Add(arg);
                                            break;
                                        }
                                        // The argument is a complex object, so the walk goes on
                                        // into its properties. RouteValueDictionary matches
                                        // property names without regard to case.
                                        currentProperties = new RouteValueDictionary(current);
                                    }
                                    else if (currentProperties is not null)
                                    {
                                        if (currentProperties.ContainsKey(field))
                                        {
                                            current = currentProperties[field];
                                        }
                                        else
                                        {
                                            current = null;
                                        }

                                        if (current is null)
                                        {
                                            arg = null;
                                            values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                            args.Add(arg);
                                            break;
                                        }
                                        if (current.GetType().IsBaseType())
                                        {
                                            arg = current;
                                            values.Add(item.Groups["param"].Value, GetArgumentValue(current));
                                            args.Add(arg);
                                            break;
                                        }
                                        currentProperties = new RouteValueDictionary(current);
                                    }
                                    // The path ended on a complex object, so the whole object is
                                    // serialized as the value.
                                    if (string.IsNullOrWhiteSpace(nextParam))
                                    {
                                        arg = current;
                                        values.Add(item.Groups["param"].Value, GetArgumentValue(arg));
                                        args.Add(arg);
                                        break;
                                    }
                                    depth++;
                                }
                            }
                        }
                    }

                    // Example: format "{id}-{user.Name}" with id = 3 and user.Name = "Ann"
                    // resolves to 3 and "Ann" (quotes included by JSON). The key becomes (3-"Ann")
                    // and args becomes [3, "Ann"].
                    foreach (var item in values)
                    {
                        keyStr = Regex.Replace(keyStr, "\\{" + item.Key + "\\}", _ => item.Value);
                    }
                }
                builder.Append(keyStr);

                builder.Append(')');
                key = builder.ToString();
            }
            // A call that resolved no values returns null rather than an empty array.
            return (key, args.Count > 0 ? args.ToArray() : null);
        }

        /// <summary>
        /// Wraps the comma-joined parts in parentheses, so no parts or a null list gives "()".
        /// </summary>
        private static string GenerateCacheKey(IList<string> parameters = null)
        {
            var cacheKey = new StringBuilder();
            cacheKey.Append('(');
            if (parameters is not null && parameters.Count > 0)
                cacheKey.Append(string.Join(",", parameters.Select(x => x is null ? "<Null>" : x.ToString())));
            cacheKey.Append(')');
            return cacheKey.ToString();
        }

        internal static IList<string> FormatArgumentsToPartOfCacheKey(IList<object> methodArguments)
        {
            IEnumerable<string> values = methodArguments.Select(GetArgumentValue);
            var args = new List<string>();
            args.AddRange(values);
            return args;
        }

        /// <summary>
        /// Every value becomes JSON text, and null becomes "&lt;Null&gt;". The quote-colon between
        /// a property name and its value becomes quote-equals, and any remaining ':' or '*' is
        /// removed. For example, an object {Id = 5} gives {"Id"=5} and the string "a:b" gives "ab"
        /// in quotes. This keeps the region separator out of the key.
        /// </summary>
        internal static string GetArgumentValue(object arg)
        {
            if (arg is null)
            {
                return "<Null>";
            }
            var text = JsonConvert.SerializeObject(arg).Replace("\":", "\"=");
            return Regex.Replace(text, "[:*]", string.Empty);
        }

        /// <summary>
        /// Looks for a method carrying CachingAttribute under methodName, or methodName + "Async"
        /// when the plain name is absent. It checks in this order: the type, the interface chosen
        /// by GetInterface, that interface's own interfaces, then the base type through recursion.
        /// Returns null when no such method is found.
        /// </summary>
        internal static MethodInfo GetCachingMethod(this Type type, string methodName)
        {
            if (type is null)
                return null;
            var t = type;
            // Type.GetMethod(string) only finds public methods and throws AmbiguousMatchException
            // when the name is overloaded. The "Async" name is tried only when the plain name is
            // not found at all.
            var m = t.GetMethod(methodName);
            if (m is null)
                m = t.GetMethod(methodName + "Async");
            var caching = m?.GetCustomAttribute<CachingAttribute>();
            if (caching is not null)
                return m;

            // The interface chosen here is only a best guess by name, so a method marked on
            // another interface is reached only through the loop over this interface's own base
            // interfaces.
            t = type.GetInterface();
            m = t?.GetMethod(methodName);
            if (m is null)
                m = t?.GetMethod(methodName + "Async");
            caching = m?.GetCustomAttribute<CachingAttribute>();
            if (caching is not null)
                return m;

            if (caching is null && t is not null)
            {
                // GetInterfaces on an interface returns the interfaces it inherits. The loop stops
                // at the first of them whose matching method has the attribute.
                foreach (var tp in t.GetInterfaces())
                {
                    t = tp;
                    m = t.GetMethod(methodName);
                    if (m is null)
                        m = t.GetMethod(methodName + "Async");
                    caching = m?.GetCustomAttribute<CachingAttribute>();
                    if (caching is not null)
                        break;
                }
            }

            if (caching is not null)
                return m;

            // The recursion ends when BaseType is null, for example above System.Object. The null
            // check at the top then returns null.
            if (caching is null)
                return GetCachingMethod(type.BaseType, methodName);

            return null; // Never hit here
        }

        /// <summary>
        /// Picks the interface that best matches the type by name. For example, UserService gives
        /// IUserService. CachedUserService gives IUserService too, because "UserService" (the name
        /// without its leading I) is a suffix of the type name. When no name matches, the last
        /// interface listed is taken.
        /// </summary>
        internal static Type GetInterface(this Type type)
        {
            Type wanted = null;
            IEnumerable<Type> interfaces = type?.GetTypeInfo().ImplementedInterfaces;
            if (interfaces is not null)
            {
                wanted = interfaces.LastOrDefault(t => t.Name.Equals("I" + type.Name, StringComparison.OrdinalIgnoreCase));
                if (wanted is null)
                {
                    wanted = interfaces.LastOrDefault(t => type.Name.EndsWith((t.Name.StartsWith("I") ? t.Name.Remove(0, 1) : t.Name), StringComparison.OrdinalIgnoreCase));
                }
                if (wanted is null)
                {
                    wanted = interfaces.LastOrDefault();
                }

                // An interface named like IDependency is never kept as the match; the first
                // interface listed is taken instead, and that may still be IDependency.
                if (wanted is not null && wanted.Name.Equals(typeof(IDependency).Name))
                {
                    wanted = interfaces.FirstOrDefault();
                }
            }
            return wanted;
        }

        /// <summary>
        /// Counts as scalar: byte[] (its ToString "System.Byte[]" loses its ']'), string, and every
        /// value type, including enums and DateTime. Values of these types are serialized directly
        /// instead of being split into their properties.
        /// </summary>
        private static bool IsBaseType(this Type type)
        {
            var ptype = type.ToString().TrimEnd(']');
            return ptype is "System.Byte[" || ptype is "System.String" || type.IsValueType;
        }
    }
}
