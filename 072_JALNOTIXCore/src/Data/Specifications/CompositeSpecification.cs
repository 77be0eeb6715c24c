/*
 * Base for specifications built from a changeable list of child specifications. Subclasses combine
 * the list each time Condition is read, so Add and Remove affect later reads.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data.Specifications
{
    /// <summary>
    /// Композиция спецификаций
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CompositeSpecification<T> : Specification<T> where T : class
    {
        protected IList<Specification<T>> Specifications { get; private set; }

        public CompositeSpecification(params Specification<T>[] specs)
        {
            // The params array is copied into a new list, and a call with no arguments gives an
            // empty list.
            Specifications = new List<Specification<T>>(specs);
        }

        public void Add(Specification<T> specification)
        {
            Specifications.Add(specification);
        }

        public void Remove(Specification<T> specification)
        {
            Specifications.Remove(specification);
        }
    }
}
