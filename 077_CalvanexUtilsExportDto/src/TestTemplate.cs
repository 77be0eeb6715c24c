/*
 * Describes a test template: id, name, base course material, a percentage split across materials,
 * ticket count and size, error limit, a profile id and its category.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class TestTemplate
    {
        public int Id { get; set; }
        
        public string Name { get; set; }

        public Course Material { get; set; }

        /// <summary>
        /// Each TestTemplatePercent is written as a MaterialsDistribution element inside a
        /// MaterialsDistributionItems wrapper; a null array is omitted.
        /// </summary>
        [XmlArray("MaterialsDistributionItems")]
        [XmlArrayItem("MaterialsDistribution")]
        public TestTemplatePercent[] MaterialsDistribution { get; set; }

        public int TicketsAmount { get; set; }

        public int TicketSize { get; set; }

        public int MaxErrors { get; set; }

        public int ProfileId { get; set; }

        public TestTemplateCategory Category { get; set; }
    }
}
