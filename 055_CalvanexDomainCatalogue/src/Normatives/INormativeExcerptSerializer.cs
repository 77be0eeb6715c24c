/*
 * Declares writing an ITestFromNormatives to a Stream and reading one back from a Stream.
 */
using System.IO;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptSerializer
    {
        void SerializeToStream(ITestFromNormatives excerpt, Stream outputStream);

        ITestFromNormatives DeserializeFromStream(System.IO.Stream stream);
    }
}
