/*
 * Provides active groups both as entities and as select-list items. It also offers a separate
 * select list named for authentication, whose contents the implementation decides.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    using JALNOTIX.Core;
    using Calvanex.Core;
    using Calvanex.Domain.LearningCenter.Entities;
    using JALNOTIX.Core.Services;
    using System.Collections.Generic;

    public interface IGroupService
    {
        IEnumerable<Group> GetActiveGroups();
        IEnumerable<SelectListItem> GetActiveGroupsList();
        IEnumerable<SelectListItem> GetGroupsListForAuth();
    }
}
