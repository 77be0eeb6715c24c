/*
 * Records one question within an attempt: whether it was answered and judged correct, its order,
 * the chosen answers as integers, the question's Guid and any free-text answer.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class AttemptTask
    {
        public bool Answered { get; set; }

        public bool Correct { get; set; }

        public int Order { get; set; }

        public int[] Answers { get; set; }

        public Guid QuestionId { get; set; }

        public string AnswerText { get; set; }
    }
}
