namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The answer of the subscription service (Calvanex.Sub) to a catalogue or course update call:
    /// an error code (0: none) with its description, and the built request of a
    /// make-request call. The JSON names are the service's.
    /// </summary>
    [DataContract]
    public class SubscriptionResponse
    {
        [DataMember(Name = "ErrorCode")]
        public int Error { get; set; }

        [DataMember(Name = "ErrorDescription")]
        public string Message { get; set; }

        [DataMember(Name = "RequestId")]
        public string Request { get; set; }
    }
}
