/*
 * Matches active entities whose Name contains a search text, and leaves out entities whose Id is
 * among the given ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core.Data.Entities
{
    public class SearchEntityByNameSpecification<T> : Specification<T> where T : Entity<int>, IPermanent, INamedEntity
    {
        private string _query;
        private IEnumerable<int> _ignore;
        #region Constructors
        public SearchEntityByNameSpecification(string query, IEnumerable<T> ignore)
        {
            // A null query becomes an empty string, which every Name contains, so only the ignore
            // list and IsActive then filter.
            _query = query ?? "";
            // Ids are copied once here, so later changes to the passed sequence do not affect the
            // search.
            _ignore = ignore.Select(e => e.Id).ToList();
        }
        #endregion

        protected override Expression<System.Func<T, bool>> Condition
        {
            get
            {
                string query = _query;
                var ignore = _ignore;
                return e => !ignore.Contains(e.Id) && e.Name.Contains(query) && e.IsActive;
            }
        }

    }
}
