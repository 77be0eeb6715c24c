/*
 * One entry of a normative template's topic split: an integer topic id and the percentage given to
 * it, stored as a double.
 */
namespace Calvanex.Utils.Export.Dto.Normatives
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class NormativeTestTemplatePercent
    {
        public int TopicId { get; set; }

        public double Percent { get; set; }
    }
}
