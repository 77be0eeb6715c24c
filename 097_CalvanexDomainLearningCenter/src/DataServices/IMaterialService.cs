/*
 * Serves active materials, typed as Course, both as a query and as select-list items. It also
 * swaps one course for a replacement; what the swap moves is left to the implementation.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    using JALNOTIX.Core;
    using Calvanex.Core;
    using Calvanex.Domain.LearningCenter.Entities;
    using JALNOTIX.Core.Services;
    using System.Collections.Generic;

    public interface IMaterialService
    {
        IQueryable<Course> GetActiveMaterials();
        IEnumerable<SelectListItem> GetActiveMaterialsList();
        void ReplaceMaterial(Course course, Course replacement);
    }
}
