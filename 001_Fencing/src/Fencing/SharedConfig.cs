namespace Fencing
{
    /// <summary>
    /// TaskInitDependencyInjection makes one while it builds the container; nothing reads from it.
    /// </summary>
    public class SharedConfig
    {
    }
}
