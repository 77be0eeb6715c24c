/*
 * An image attached to a question, held as a name and a string Content, so any binary data has to
 * be carried as text.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class QuestionImage
    {
        public string Name { get; set; }

        public string Content { get; set; }
    }
}
