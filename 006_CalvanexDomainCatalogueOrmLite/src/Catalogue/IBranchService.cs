/*
 * Branch access contract: two lookups driven by a caller-supplied query, one with generic values
 * and a node id, one with a name-to-value parameter map, plus a category update scoped by node id.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IBranchService
    {
        MaterialBranchDto GetBranch<T>(string query, Guid nodeId, IEnumerable<T> values);
        BranchShortDto GetBranchByQuery(string query, Dictionary<string, object> paramsList);
        void ChangeUserCategoryParent(int categoryId, Guid nodeId);
    }
}
