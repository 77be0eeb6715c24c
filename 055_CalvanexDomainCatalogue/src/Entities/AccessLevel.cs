/*
 * An access level record with an integer Id, a name, and four boolean switches that restrict
 * creating groups, companies and appointments and deleting root groups.
 */
namespace Calvanex.Domain.Catalogue.Entities {
    public class AccessLevel {

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual bool GroupCreationRestricted { get; set; }
        public virtual bool RootGroupDeletionRestricted { get; set; }
        public virtual bool CompanyCreationRestricted { get; set; }
        public virtual bool AppointmentCreationRestricted { get; set; }
    }
}
