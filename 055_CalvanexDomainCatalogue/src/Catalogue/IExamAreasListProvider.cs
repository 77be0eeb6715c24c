/*
 * Supplies exam area entries through GetAreas, with an IsAvailable flag beside it that callers can
 * read before asking for the list.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IExamAreasListProvider
    {
        bool IsAvailable { get; }
        IList<ExamAreaEntry> GetAreas();
    }
}
