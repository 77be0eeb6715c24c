/*
 * Exports a topic of a course: its Guid, name, description, and counts of questions, Scorms and
 * documents. It also holds the CourseIdentifier of the course it belongs to.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Topic
    {
        public Guid UniqueId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int QuestionsCount { get; set; }

        public int ScormsCount { get; set; }

        public int DocumentsCount { get; set; }

        public CourseIdentifier CourseId { get; set; }

    }
}
