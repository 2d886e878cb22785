/*
 * Tests InterceptorProxy and the caching attributes end to end. IOrders puts each attribute on a
 * method, Orders counts the runs that reach it, and each test calls through a proxy built over a
 * fresh container and checks the shared DictionaryCache. TraceAttribute records its steps to show
 * ordering, and the last test drives the attributes' internal steps directly by reflection.
 */
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using VelraTro.DynamicProxy;
using Xunit;

namespace VelraTro.Caching.Tests;

public class Order
{
    public int Id { get; set; }

    public string Name { get; set; }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class TraceAttribute(int order) : InterceptorAttribute
{
    /// <summary>
    /// Static and shared by every instance, so a test must clear it before use.
    /// </summary>
    public static readonly List<string> Trace = [];

    public override int Order => order;

    protected override Task ExecutingAsync(InterceptorContext context)
    {
        Trace.Add($"{order} before {context.ServiceMethod.Name}({string.Join(",", context.Parameters)})");
        return Task.CompletedTask;
    }

    protected override Task ExecutedAsync(InterceptorContext context)
    {
        Trace.Add($"{order} after {context.ReturnValue}");
        return Task.CompletedTask;
    }
}

public interface IOrders
{
    [Caching(60)]
    Order Get(int id);

    [Caching(60, ExpirationMode.Sliding)]
    Task<Order> FindAsync(string name);

    [CachingReadOnly("VelraTro.Caching.Tests", "IOrders", "Get")]
    Order Peek(int id);

    [CachingRemove("Get")]
    Order Delete(int id);

    [CachingRemove(typeof(Orders), "Get", "{order.Id}")]
    Order Update(Order order);

    [CachingRemove("VelraTro.Caching.Tests", "IOrders", "Get")]
    Order Drop(int id);

    [CachingRemove("Get")]
    [CachingRemove("Find", "{name}")]
    Order Rename(Order order);

    [CachingRemove("Get")]
    Order Fail(int id);

    [CachingRemove("Nope")]
    [CachingClear("Nope")]
    Order Unknown(int id);

    [CachingRefresh("Get")]
    Order Touch(int id);

    [CachingClear("Get")]
    Order Reset();

    [Trace(2)]
    [Trace(1)]
    int Add(int a, int b);

    [Trace(1)]
    Task PingAsync();

    int Count();
}

public class Orders : IOrders
{
    public int Runs;

    /// <summary>
    /// Id 0 gives null and doesn't raise Runs, which the null-result test relies on.
    /// </summary>
    private Order Run(int id) => id == 0 ? null : new Order { Id = id, Name = $"run {++Runs}" };

    public Order Get(int id) => Run(id);

    public async Task<Order> FindAsync(string name)
    {
        await Task.Yield();
        return new Order { Id = ++Runs, Name = name };
    }

    public Order Peek(int id) => Run(id);

    public Order Delete(int id) => Run(id);

    public Order Update(Order order) => order;

    public Order Drop(int id) => Run(id);

    public Order Rename(Order order) => order;

    public Order Fail(int id) => throw new InvalidOperationException("failed");

    public Order Unknown(int id) => Run(id);

    public Order Touch(int id) => Run(id);

    public Order Reset() => new Order();

    public int Add(int a, int b) => a + b;

    public Task PingAsync() => Task.Delay(1);

    public int Count() => Runs;
}

/// <summary>
/// CacheHelper keeps the first ICache it resolves, so every test here registers the same one.
/// </summary>
public class InterceptorTests
{
    /// <summary>
    /// Region names are the namespace, interface and method joined by colons.
    /// </summary>
    private const string GetRegion = "VelraTro.Caching.Tests:IOrders:Get";
    private static readonly DictionaryCache Cache = new();
    private readonly IServiceProvider _provider;
    private readonly Orders _orders;
    private readonly IOrders _service;

    public InterceptorTests()
    {
        // The cache is static, so it is emptied here; xUnit builds a new instance for each test.
        Cache.Entries.Clear();
        var services = new ServiceCollection();
        services.AddSingleton<ICache>(Cache);
        services.AddSingleton<Orders>();
        services.AddTransient<IOrders>(sp => InterceptorProxy.Create<IOrders>(sp.GetRequiredService<Orders>(), sp));
        _provider = services.BuildServiceProvider();
        _orders = _provider.GetRequiredService<Orders>();
        _service = _provider.GetRequiredService<IOrders>();
    }

    private bool Cached(string key, string region = GetRegion) => Cache.Exist(key, CacheType.General, region);

    [Fact]
    public async Task ProxyRunsTheAttributesInOrderAroundTheCall()
    {
        TraceAttribute.Trace.Clear();
        Assert.Equal(5, _service.Add(2, 3));
        // The attributes are declared as 2 then 1, yet both phases run in ascending Order: 1 then
        // 2 before, and 1 then 2 after.
        Assert.Equal(["1 before Add(2,3)", "2 before Add(2,3)", "1 after 5", "2 after 5"], TraceAttribute.Trace);
        await _service.PingAsync();
        // PingAsync takes the plain Task path, and Count, which has no attributes, is called
        // directly; neither raises Runs.
        Assert.Equal(0, _service.Count());
    }

    [Fact]
    public void AnExceptionReachesTheCallerAsItselfAndNothingIsRemoved()
    {
        _service.Get(1);
        Assert.Equal("failed", Assert.Throws<InvalidOperationException>(() => _service.Fail(1)).Message);
        // Fail throws before any after-step runs, so Get's entry (1) stays.
        Assert.True(Cached("(1)"));
    }

    [Fact]
    public async Task CachingServesALaterCallWithTheSameArgumentsFromTheCache()
    {
        var first = _service.Get(1);
        Assert.Same(first, _service.Get(1));
        Assert.NotSame(first, _service.Get(2));
        Assert.Equal(2, _orders.Runs);
        // Keys are the arguments in parentheses; Caching(60) gives Default mode and 60 seconds.
        Assert.Equal((ExpirationMode.Default, TimeSpan.FromSeconds(60)), (Cache.Entries[(CacheType.General, GetRegion, "(1)")].Mode, Cache.Entries[(CacheType.General, GetRegion, "(1)")].Expiration));

        var found = await _service.FindAsync("a");
        Assert.Same(found, await _service.FindAsync("a"));
        // String arguments appear quoted in the key, and the Sliding mode passes through.
        Assert.Equal(ExpirationMode.Sliding, Cache.Entries[(CacheType.General, "VelraTro.Caching.Tests:IOrders:FindAsync", "(\"a\")")].Mode);
        // Runs counts Get(1), Get(2) and one FindAsync, since the repeated call was served from
        // the cache.
        Assert.Equal(3, _orders.Runs);
    }

    [Fact]
    public void CachingNeverStoresANullResult()
    {
        Assert.Null(_service.Get(0));
        Assert.Empty(Cache.Entries);
    }

    [Fact]
    public void CachingReadOnlyServesTheNamedMethodsEntryAndRunsOnAMiss()
    {
        var order = _service.Get(1);
        Assert.Same(order, _service.Peek(1));
        Assert.Equal(1, _orders.Runs);
        Assert.Equal(2, _service.Peek(2).Id);
        Assert.Equal(2, _orders.Runs);
        // The miss ran Peek itself and stored nothing.
        Assert.False(Cached("(2)"));
    }

    [Fact]
    public async Task CachingRemoveRemovesTheNamedMethodsEntryInEachForm()
    {
        foreach (var id in new[] { 1, 2, 3, 4 })
            _service.Get(id);
        await _service.FindAsync("b");

        _service.Delete(1);
        _service.Update(new Order { Id = 2 });
        _service.Drop(3);
        _service.Rename(new Order { Id = 4, Name = "b" });
        // The four calls together removed all five entries made above.
        Assert.Empty(Cache.Entries);
    }

    [Fact]
    public void CachingRefreshRefillsTheEntry()
    {
        var before = _service.Get(1);
        _service.Touch(1);
        var after = Cache.Retrieve<Order>("(1)", GetRegion);
        Assert.NotSame(before, after);
        // Runs trace: Get(1) is run 1, Touch's own call is run 2, and the refill of Get(1) is run
        // 3.
        Assert.Equal("run 3", after.Name);
        Assert.Same(after, _service.Get(1));
    }

    [Fact]
    public async Task CachingClearFlushesOnlyTheNamedMethodsRegion()
    {
        _service.Get(1);
        _service.Get(2);
        await _service.FindAsync("c");
        _service.Reset();
        // Only Get's region was flushed; the FindAsync entry remains.
        Assert.Equal([(CacheType.General, "VelraTro.Caching.Tests:IOrders:FindAsync", "(\"c\")")], Cache.Entries.Keys);
    }

    [Fact]
    public void AnUnknownMethodNameGivesNoErrorAndRemovesNothing()
    {
        _service.Get(1);
        Assert.Equal(1, _service.Unknown(1).Id);
        // The unknown name matches nothing, so Get's entry is untouched.
        Assert.True(Cached("(1)"));
    }

    /// <summary>
    /// Builds a context like the one the proxy would build for Get(id).
    /// </summary>
    private InterceptorContext GetCall(int id) => new() { ServiceProvider = _provider, ServiceMethod = typeof(IOrders).GetMethod(nameof(IOrders.Get)), Parameters = [id] };

    /// <summary>
    /// The step methods are internal, so they are invoked by reflection.
    /// </summary>
    private static Task Run(InterceptorAttribute attribute, string step, InterceptorContext context)
        => (Task)typeof(InterceptorAttribute).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(attribute, [context]);

    [Fact]
    public async Task OneAttributeInstanceKeysEachCallByItsOwnArguments()
    {
        var first = _service.Get(1);
        _service.Get(2);
        var caching = new CachingAttribute(60);
        foreach (var attribute in new InterceptorAttribute[] { caching, new CachingReadOnlyAttribute("VelraTro.Caching.Tests", "IOrders", "Get") })
        {
            var second = GetCall(2);
            await Run(attribute, "OnExecutingAsync", GetCall(1));
            await Run(attribute, "OnExecutingAsync", second);
            // The second context, run after one for id 1, still gets entry (2), so the instance
            // keeps no state between contexts.
            Assert.Equal(2, ((Order)second.ReturnValue).Id);
        }

        var third = GetCall(3);
        await Run(caching, "OnExecutingAsync", third);
        // A call for id 1 runs between third's before-step and after-step.
        await Run(caching, "OnExecutingAsync", GetCall(1));
        (third.ReturnValue, third.HasValue) = (new Order { Id = 3 }, true);
        await Run(caching, "OnExecutedAsync", third);
        // The after-step for third stored (3) from its own context, and (1) still holds the first
        // order.
        Assert.Equal(3, Cache.Retrieve<Order>("(3)", GetRegion).Id);
        Assert.Same(first, Cache.Retrieve<Order>("(1)", GetRegion));
    }
}
