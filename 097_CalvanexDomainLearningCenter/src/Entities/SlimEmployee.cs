using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Stored employee data (id, login, group, LDAP scheme) that the LDAP refresh chooses its employees by.
    /// </summary>
    public class SlimEmployee
    {
        public Guid Id { get; set; }

        public string Login { get; set; }

        public int GroupId { get; set; }

        public int? LdapSchemeId { get; set; }
    }
}
