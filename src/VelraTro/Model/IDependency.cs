namespace VelraTro.Model
{
    /// <summary>
    /// An empty marker interface implemented by services.
    /// </summary>
    public interface IDependency
    {
    }
}
