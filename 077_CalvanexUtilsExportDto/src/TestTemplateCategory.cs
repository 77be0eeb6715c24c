/*
 * A category for test templates with an integer Id and a Name; TestTemplate embeds one as its
 * Category.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class TestTemplateCategory
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
