/*
 * Describes one answer option of a question for XML export: its text, whether it is correct, and
 * its integer Number.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Answer
    {
        public string Text { get; set; }

        public bool IsCorrect { get; set; }

        public int Number { get; set; }
    }
}
