/*
 * Reads a list of exam area entries from a stream, the reverse of IExamAreasListSerializer.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IExamAreasListDeserializer
    {
        IList<ExamAreaEntry> Deserialize(Stream stream);
    }
}
