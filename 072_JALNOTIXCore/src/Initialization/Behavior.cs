/*
 * Binding lifetime: Default (zero), Singleton, or SingletonByHttpContext.
 */
namespace JALNOTIX.Core.Initialization
{
    public enum Behavior
    {
        Default,
        Singleton,
        SingletonByHttpContext
    }
}
