using System;

namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// </summary>
    /// <typeparam name="TId"></typeparam>
    public abstract class Entity<TId>
    {
        /// <summary>
        /// The id of entity.
        /// </summary>
        public TId Id { get; set; }
        /// <summary>
        /// This is when the entity has created in UTC.
        /// </summary>
        public DateTime CreatedBy { get; set; }
        /// <summary>
        /// This is when the entity has last updated time in UTC.
        /// Can be null.
        /// </summary>
        public DateTime? LastUpdated { get; set; }
        
        /// <summary>
        /// Whether or not the entity is new.
        /// </summary>
        public bool IsNew => Equals(Id, default(TId));
    }
}
