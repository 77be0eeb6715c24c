/*
 * Training repository that lists available trainings with multimedia; the name defaults to an
 * empty string and the dates to null, for an open range.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue
{
    public interface ITrainingRepository : IMaterialRepository<Training>
    {
        IEnumerable<MaterialState<Training>> GetAvailableHasMultimedia(string materialName = "", DateTime? dateBegin = null, DateTime? dateEnd = null);
    }
}
