using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee read with only what the LDAP update needs: id, login, group and LDAP scheme.
    /// </summary>
    public class SlimEmployee
    {
        public Guid Id { get; set; }

        public string Login { get; set; }

        public int GroupId { get; set; }

        public int? LdapSchemeId { get; set; }
    }
}
