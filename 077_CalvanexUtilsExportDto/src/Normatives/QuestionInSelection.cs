/*
 * Links a question, by its Guid, to a normative code; SelectionTopic holds an array of these.
 */
namespace Calvanex.Utils.Export.Dto.Normatives
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class QuestionInSelection
    {
        public Guid QuestionId { get; set; }

        public string NormativeCode { get; set; }
    }
}
