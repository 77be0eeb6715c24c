/*
 * Base for specifications built from a mutable list of child specifications. The list is copied
 * from the constructor arguments, and Add and Remove change what later Condition reads produce.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data.Specifications
{
    public abstract class CompositeSpecification<T> : Specification<T> where T: class {

        /// <summary>
        /// The setter is private, but the list itself can still be changed through Add and Remove.
        /// </summary>
        protected IList<Specification<T>> Specifications { get; private set; }

        public CompositeSpecification(params Specification<T>[] specs) {
            this.Specifications = new List<Specification<T>>(specs);
        }

        public void Add(Specification<T> specification) {
            this.Specifications.Add(specification);
        }

        public void Remove(Specification<T> specification) {
            this.Specifications.Remove(specification);
        }
    }
}
