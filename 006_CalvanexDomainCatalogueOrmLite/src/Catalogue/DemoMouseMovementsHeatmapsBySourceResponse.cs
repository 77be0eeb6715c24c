/*
 * Data contract for the heatmap reply that maps the service's JSON keys onto properties; the
 * heatmap data stays a raw string and is not deserialized further.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System.Runtime.Serialization;
    using Calvanex.Core;

    [DataContract]
    public class DemoMouseMovementsHeatmapsBySourceResponse
    {
        // Calvanex.Stat answers {success, data} or {success: false, error}.
        [DataMember(Name = "success")]
        public bool IsSuccessful { get; set; }

        [DataMember(Name = "data")]
        public string MouseMovements { get; set; }

        [DataMember(Name = "error")]
        public string Message { get; set; }
    }
}
