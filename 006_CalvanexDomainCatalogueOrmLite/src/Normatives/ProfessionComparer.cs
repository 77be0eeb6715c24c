/*
 * Orders and compares professions by Name alone, so it can serve both sorting and hash-based
 * lookups.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Normatives {
    #region Using Directives

    using System.Collections.Generic;

    using Calvanex.Domain.Catalogue.Entities;

    #endregion

    internal class ProfessionComparer : IComparer<Profession>, IEqualityComparer<Profession> {
        #region IComparer<Profession> Members

        /// <summary>
        /// Nulls sort after non-null values. For example, Compare(null, p) returns 1.
        /// </summary>
        public int Compare(Profession x, Profession y) {
            if (x == null && y != null) {
                return 1;
            }

            if (y == null && x != null) {
                return -1;
            }

            // Reference equality; this also covers both arguments being null.
            if (x == y) {
                return 0;
            }

            // Culture-sensitive comparison, while Equals below uses ordinal string.Equals.
            return string.Compare(x.Name, y.Name);
        }
        #endregion

        #region IEqualityComparer<Profession> Members

        public bool Equals(Profession x, Profession y) {
            if (x == null && y == null) {
                return true;
            }

            if (x == null || y == null) {
                return false;
            }

            return string.Equals(x.Name, y.Name);
        }

        /// <summary>
        /// Gives 0 for null and for a null Name, which keeps equal professions, including two with
        /// null names, on the same hash.
        /// </summary>
        public int GetHashCode(Profession obj) {
            if (obj == null || obj.Name == null) {
                return 0;
            }

            return obj.Name.GetHashCode();
        }
        #endregion
    }
}
