/*
 * Writes any sequence of exam area entries to a stream; IExamAreasListDeserializer reads them back
 * as a list.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IExamAreasListSerializer
    {
        void Serialize(IEnumerable<ExamAreaEntry> areas, Stream stream);
    }
}
