/*
 * Small entity helpers: testing an entity against a specification, and telling whether it has yet
 * to receive an identifier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core
{
    public static class EntityExtensions
    {
        public static bool Is<T>(this T entity, ISpecification<T> specification) where T : class, IEntity
        {
            return specification.IsSatisfiedBy(entity);
        }

        public static bool IsNew<TId>(this IEntity<TId> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // New means the id equals its type's default: 0 for int, Guid.Empty for Guid, null for
            // string.
            return EqualityComparer<TId>.Default.Equals(source.Id, default(TId));
        }
    }
}
