/*
 * Exports one profession as an integer Id, a Name and an IsActive flag.
 */
namespace Calvanex.Utils.Export.Dto.Normatives
{
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Profession
    {
        public int Id { get; set; }
        
        public string Name { get; set; }
        
        public bool IsActive { get; set; }
    }
}
