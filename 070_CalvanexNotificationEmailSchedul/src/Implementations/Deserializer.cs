using ServiceStack.Text;
using System;

namespace Calvanex.Notification.Email.Scheduler.Implementations
{
    /// <summary>
    ///     Defines <see cref="Deserializer" />.
    /// </summary>
    internal class Deserializer : IDeserializer
    {
        /// <summary>
        ///     Tries to deserialize an object from a string.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="str">.Net Type-serialized string.</param>
        /// <param name="object">Deserialized object.</param>
        /// <returns>True if succeeded deserialize; false otherwise.</returns>
        public bool TryDeserialize<T>(string str, out T @object) where T : class
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                @object = null;
                return false;
            }

            try
            {
                @object = JsonSerializer.DeserializeFromString<T>(str);
                return true;
            }
            catch (Exception)
            {
                @object = null;
                return false;
            }
        }
    }
}
