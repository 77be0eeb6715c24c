/*
 * Contract for parsing a string into an object, reporting success through the return value.
 */
namespace Calvanex.Notification.Email.Scheduler
{
    internal interface IDeserializer
    {
        bool TryDeserialize<T>(string str, out T @object) where T : class;
    }
}
