/*
 * Describes a normative test template: its selection and profession ids, the course material,
 * ticket count and size, error limit, code, name and per-topic percentage split.
 */
namespace Calvanex.Utils.Export.Dto.Normatives
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class NormativeTestTemplate
    {

        public int SelectionId { get; set; }

        public Course Material { get; set; }

        public int ProfessionId { get; set; }
        
        public int TicketsAmount { get; set; }

        public int TicketSize { get; set; }

        public int MaxErrors { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
        
        /// <summary>
        /// The array goes inside a TopicsDistributionItems wrapper with one TopicsDistribution
        /// element per entry; a null array is left out of the XML.
        /// </summary>
        [XmlArray("TopicsDistributionItems")]
        [XmlArrayItem("TopicsDistribution")]
        public NormativeTestTemplatePercent[] TopicsDistribution { get; set; }
    }
}
