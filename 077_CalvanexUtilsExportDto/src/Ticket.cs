/*
 * Identifies the ticket used in an attempt by number and Guid, with the count of questions it
 * holds.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Ticket
    {
        public int Number { get; set; }

        public Guid UniqueId { get; set; }

        public int QuestionsCount { get; set; }
    }
}
