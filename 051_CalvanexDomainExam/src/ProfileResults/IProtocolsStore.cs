/*
 * Stores protocol file streams by length and extension, and later opens or removes stored files by
 * path.
 */
using System.IO;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IProtocolsStore
    {
        ProtocolsStoreAddResult Add(Stream stream, int length, string fileExtension);

        Stream OpenSourcesStream(string path);

        void Remove(string path);
    }
}
