/*
 * Declares an order service whose interface methods carry the caching attributes the proxy acts
 * on, and an implementation that raises a shared counter on every call it actually receives.
 */
namespace Example;

public record Order(int Id, string Customer, int Version);

public interface IOrderService
{
    [Caching(60)]
    Order Get(int id);

    [Caching(60)]
    Task<List<Order>> ListAsync(string customer);

    [CachingReadOnly("Example", "IOrderService", "Get")]
    Order Peek(int id);

    [CachingRemove("Get")]
    Order Cancel(int id);

    [CachingRemove("Get", "{order.Id}")]
    Order Save(Order order);

    [CachingRefresh("Get")]
    Order Reprice(int id);

    [CachingClear("Get")]
    Order Archive(int id);
}

public class OrderService : IOrderService
{
    /// <summary>
    /// Counts the calls that reached the service, so the program can tell a run from a cache hit.
    /// </summary>
    public int Runs;

    public Order Get(int id) => new(id, "ann", ++Runs);

    public async Task<List<Order>> ListAsync(string customer)
    {
        await Task.Delay(10);
        // Both orders carry the same Runs value, since only the first one raises it.
        return [new(1, customer, ++Runs), new(2, customer, Runs)];
    }

    public Order Peek(int id) => new(id, "ann", ++Runs);

    public Order Cancel(int id) => new(id, "ann", ++Runs);

    /// <summary>
    /// Save returns a copy of the given order with a new version, so the argument itself is left
    /// unchanged.
    /// </summary>
    public Order Save(Order order) => order with { Version = ++Runs };

    public Order Reprice(int id) => new(id, "ann", ++Runs);

    public Order Archive(int id) => new(id, "ann", ++Runs);
}
