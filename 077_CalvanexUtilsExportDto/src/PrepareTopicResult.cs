/*
 * Records whether preparation on one topic, identified by Guid, succeeded; Attempt collects these
 * in PrepareResults.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class PrepareTopicResult
    {
        public bool IsSuccessful { get; set; }
        public Guid TopicId { get; set; }
    }
}
