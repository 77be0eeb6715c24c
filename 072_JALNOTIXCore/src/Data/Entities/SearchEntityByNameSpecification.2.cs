using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core.Data.Entities
{
    public class SearchEntityByNameSpecification<T> : Specification<T>
        where T : Entity<int>, IPermanent, INamedEntity
    {
        private String _query;
        private IEnumerable<Int32> _ignore;

        /// <summary>
        /// A null query becomes "", and every name contains "", so a null query filters by ignore
        /// list and activity only. The ignore ids are copied once, so later changes to that
        /// sequence have no effect here.
        /// </summary>
        public SearchEntityByNameSpecification(String query, IEnumerable<T> ignore) {
            _query = query ?? "";
            _ignore = ignore.Select(e => e.Id).ToList();
        }

        protected override Expression<Func<T, bool>> Condition {
            get {
                // The lambda captures these locals rather than the fields. For example, with query
                // "ann" and ignore ids {3}, an active entity with id 5 named "Joanna" matches.
                var query = _query;
                var ignore = _ignore;
                return e => !ignore.Contains(e.Id) && e.Name.Contains(query) && e.IsActive;
            }
        }
    }
}
