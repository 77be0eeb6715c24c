/*
 * Identifies a course by material Guid, path and checksum plus a commercial flag; Attempt and
 * Topic embed it to point at their course.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class CourseIdentifier
    {
        public Guid MaterialId { get; set; }

        public string Path { get; set; }

        public string Checksum { get; set; }

        public bool IsCommercial { get; set; }
    }
}
