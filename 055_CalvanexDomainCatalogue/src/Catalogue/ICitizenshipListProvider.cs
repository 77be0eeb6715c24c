/*
 * Supplies citizenship options through GetCitizenships, with an IsAvailable flag beside it, in the
 * same shape as the exam areas list provider.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface ICitizenshipListProvider
    {
        bool IsAvailable { get; }
        IList<CitizenshipOption> GetCitizenships();
    }
}
