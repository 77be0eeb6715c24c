/*
 * Declares one parameterless asynchronous run method, taking no cancellation token.
 */
namespace Calvanex.EventStore;

public interface IEventStoreConsumerRunner
{
    Task RunAsync();
}
