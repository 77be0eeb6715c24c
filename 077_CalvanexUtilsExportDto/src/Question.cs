/*
 * Exports one question: its Guid and version, its topic's Guid, text, answer type string, whether
 * several answers may be chosen, its answer options and attached images.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Question
    {
        /// <summary>
        /// Images and Answers are arrays with no initializer, so they stay null, and are left out
        /// of the XML, until assigned.
        /// </summary>
        public QuestionImage[] Images { get; set; }

        public Guid UniqueId { get; set; }

        public int Version { get; set; }

        public Guid TopicId { get; set; }

        public string Text { get; set; }

        public bool AllowMultiple { get; set; }

        public string AnswerType { get; set; }

        public Answer[] Answers { get; set; }
    }
}
