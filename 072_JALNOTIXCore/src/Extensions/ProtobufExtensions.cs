/*
 * Serializes any object to a byte array with protobuf-net, writing through a temporary in-memory
 * stream.
 */
using System.IO;
using ProtoBuf;

namespace JALNOTIX.Core.Extensions
{
    public static class ProtobufExtensions
    {
        #region Method(s)

        public static byte[] ToBytes<T>(this T o)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, o);
                return ms.ToArray();
            }
        }

        #endregion Method(s)
    }
}
