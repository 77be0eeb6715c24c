/*
 * OrmLite table mapping for access levels: each row has an auto-increment key, a unique name and
 * four restriction flags whose columns default to false when an insert leaves them out.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    [Alias("AccessLevels")]
    public class AccessLevel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Index(Unique = true)]
        public string Name { get; set; }

        [Default(typeof(bool), "false")]
        public bool GroupCreationRestricted { get; set; }

        [Default(typeof(bool), "false")]
        public virtual bool RootGroupDeletionRestricted { get; set; }

        [Default(typeof(bool), "false")]
        public bool AppointmentCreationRestricted { get; set; }

        [Default(typeof(bool), "false")]
        public bool CompanyCreationRestricted { get; set; }
    }
}
