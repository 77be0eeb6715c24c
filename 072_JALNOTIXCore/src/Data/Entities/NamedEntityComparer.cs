/*
 * Sorts entities by Name through INamedEntity and places null entities after every non-null one,
 * so a sorted list ends with its nulls.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using JALNOTIX.Core.Data.Specifications;
using NHibernate.Util;

namespace JALNOTIX.Core.Data.Entities
{
    /// <summary>
    /// IComparer<typeparamref name="T"/> implementation to sort entities by Name property.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class NamedEntityComparer<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            var namedX = x as INamedEntity;
            var namedY = y as INamedEntity;
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null && y != null)
            {
                return 1;
            }

            if (x != null && y == null)
            {
                return -1;
            }

            // Names are compared with string.Compare under the current culture, and a null Name
            // sorts before any non-null Name.
            return string.Compare(namedX.Name, namedY.Name);
        }
    }
}
