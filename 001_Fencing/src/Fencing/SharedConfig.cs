namespace Fencing
{
    /// <summary>
    /// Settings shared by the client and the server; TaskInitDependencyInjection makes one while the container is
    /// built and reads nothing from it.
    /// </summary>
    public class SharedConfig
    {
    }
}
