/*
 * Exports a system user account: integer id, login, password, roles, full name, company, email,
 * the time it was last changed and whether login is allowed.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class SystemUser
    {
        public int Id { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Roles are written as a Roles wrapper with one Role element per string; a null array is
        /// omitted.
        /// </summary>
        [XmlArray("Roles")]
        [XmlArrayItem("Role")]
        public string[] Roles { get; set; }

        public string FullName { get; set; }

        public string Company { get; set; }

        public string Email { get; set; }

        public DateTime DateChanged { get; set; }

        public bool IsLoginAllowed { get; set; }
    }
}
