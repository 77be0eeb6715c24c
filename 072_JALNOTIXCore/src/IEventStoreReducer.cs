/*
 * Applies one event, given its EventType and its string payload.
 */
namespace JALNOTIX.Core
{
    public interface IEventStoreReducer
    {
        void Reduce(EventType type, string payload);
    }
}
