/*
 * Gathers data that applies to the whole export: an employee id map, default exam settings,
 * registration options and the current version string.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class CommonData
    {
        /// <summary>
        /// Only the map list is created here, so entries can be added at once; DefaultExamSettings
        /// stays null until it is assigned.
        /// </summary>
        public CommonData() {
            this.EmployeeIdentifiersMap = new List<EmployeIdentifierMap>();
        }

        public List<EmployeIdentifierMap> EmployeeIdentifiersMap { get; set; }

        public Settings DefaultExamSettings { get; set; }

        public string RegistrationType { get; set; }

        public bool RequireGivenName { get; set; }

        public string CurrentVersion { get; set; }
    }
}
