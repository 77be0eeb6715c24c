/*
 * Treats two MaterialBranch objects as equal when their UniqueId values match, for use with
 * Distinct or hashed collections.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Domain.Catalogue.Entities;
    using System.Collections.Generic;

    public class DistinctByUniqueIdMaterialBranchEqualityComparer : IEqualityComparer<MaterialBranch>
    {
        /// <summary>
        /// Two nulls are equal and one null never matches. GetHashCode returns 0 for null, which
        /// keeps it consistent with this.
        /// </summary>
        public bool Equals(MaterialBranch x, MaterialBranch y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            else if (x == null ^ y == null)
            {
                return false;
            }
            else
            {
                return x.UniqueId == y.UniqueId;
            }
        }

        public int GetHashCode(MaterialBranch obj)
        {
            if (obj == null)
            {
                return 0;
            }
            return obj.UniqueId.GetHashCode();
        }
    }
}
