/*
 * OrmLite row for a system user with a unique login, a password hash and an access level foreign
 * key; it implements IOptimisticLocked with Timestamp serving as the version.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    [Alias("Users")]
    public class User : IOptimisticLocked<int, DateTime>
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Index(Unique = true)]
        public string Login { get; set; }

        public bool IsBlocked { get; set; }

        public string PasswordHash { get; set; }

        /// <summary>
        /// Roles and ExcludedPermissions are sequences, which OrmLite stores serialized into one
        /// text column each.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }

        public IEnumerable<string> ExcludedPermissions { get; set; }

        public UserType UserType { get; set; }

        public DateTime Timestamp { get; set; }

        [ForeignKey(typeof (AccessLevel))]
        public int AccessLevelId { get; set; }

        public string RosMinTrudApiKey { get; set; }

        public string Description { get; set; }
    }
}
