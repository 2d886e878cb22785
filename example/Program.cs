/*
 * Wires an in-memory cache and a proxied order service into a container. It then calls the proxy
 * and prints, for each caching attribute, whether the implementation ran or the cache answered.
 * Last, it tries the cache shortcuts on IServiceProvider and HttpContext.
 */
using Example;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.DependencyInjection;
using VelraTro.DynamicProxy;

var services = new ServiceCollection();
services.AddSingleton<ICache, InMemoryCache>();
services.AddSingleton<OrderService>();
// The proxy and the code below share the single OrderService, so Runs counts every call that
// passes through the proxy to it.
services.AddTransient<IOrderService>(sp => InterceptorProxy.Create<IOrderService>(sp.GetRequiredService<OrderService>(), sp));
var provider = services.BuildServiceProvider();

var service = provider.GetRequiredService<OrderService>();
var orders = provider.GetRequiredService<IOrderService>();
var cache = provider.GetRequiredService<ICache>();

string Ran<T>(Func<T> call)
{
    // Compares Runs before and after the call: a rise means the implementation ran, and no change
    // means the proxy returned a cached value.
    var runs = service.Runs;
    var result = call();
    return $"{result} ({(service.Runs > runs ? "the method ran" : "served from the cache")})";
}

// Reads Get's entry directly, using the region formed from namespace, interface and method, and
// the key formed from the parenthesized arguments, e.g. (3).
string Entry(int id) => cache.Retrieve<Order>($"({id})", "Example:IOrderService:Get")?.ToString() ?? "no entry";

Console.WriteLine($"[Caching] Get(1): {Ran(() => orders.Get(1))}");
Console.WriteLine($"[Caching] Get(1) again: {Ran(() => orders.Get(1))}");
Console.WriteLine($"[Caching] Get(2): {Ran(() => orders.Get(2))}");
Console.WriteLine($"[Caching] ListAsync(\"ann\").Count: {Ran(() => orders.ListAsync("ann").Result.Count)}");
Console.WriteLine($"[Caching] ListAsync(\"ann\").Count again: {Ran(() => orders.ListAsync("ann").Result.Count)}");
Console.WriteLine($"[CachingReadOnly] Peek(1): {Ran(() => orders.Peek(1))}");
orders.Cancel(1);
Console.WriteLine($"[CachingRemove] Cancel(1): entry (1) of Get removed, now {Entry(1)}");
orders.Save(new Order(2, "ann", 0));
Console.WriteLine($"[CachingRemove \"{{order.Id}}\"] Save(order 2): entry (2) of Get removed, now {Entry(2)}");
orders.Get(3);
var before = Entry(3);
orders.Reprice(3);
Console.WriteLine($"[CachingRefresh] Reprice(3): entry (3) of Get was {before}, refilled as {Entry(3)}");
orders.Get(4);
orders.Archive(4);
// Get(3) and Get(4) both sit in Get's region, so after the flush both lookups give no entry.
Console.WriteLine($"[CachingClear] Archive(4): region of Get flushed, entries (3) and (4) now {Entry(3)} and {Entry(4)}");

provider.CacheStore("greeting", "hello", TimeSpan.FromMinutes(5));
Console.WriteLine($"[IServiceProvider] CacheStore then CacheRetrieve(\"greeting\"): {provider.CacheRetrieve<string>("greeting")}");
await provider.CacheRemoveAsync("greeting");
Console.WriteLine($"[IServiceProvider] after CacheRemoveAsync: {provider.CacheRetrieve<string>("greeting") ?? "no entry"}");

using var scope = provider.CreateScope();
var http = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
await http.CacheStoreAsync("visits", 1);
Console.WriteLine($"[HttpContext] CacheStoreAsync then CacheRetrieveAsync(\"visits\"): {await http.CacheRetrieveAsync<int>("visits")}");
http.CacheRemove("visits");
// After removal an int read gives its default, 0.
Console.WriteLine($"[HttpContext] after CacheRemove: {http.CacheRetrieve<int>("visits")}");
