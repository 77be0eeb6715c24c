/*
 * Declares one parameterless asynchronous run method, taking no cancellation token.
 */
namespace Calvanex.EventStore;

public interface IEventStoreProducerRunner
{
    Task RunAsync();
}
