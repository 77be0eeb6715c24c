/*
 * Turns text, such as the JSON values of GlobalStorage, into an object of type T.
 */
namespace Calvanex.Supervisor.Domain
{
    public interface IDeserializer
    {
        T Deserialize<T>(string str);
    }
}
