/*
 * Protobuf-serializable set of string parameters stored under field number 1. The constructor
 * makes Params start as an empty dictionary.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Calvanex.Briefing
{
    [ProtoContract]
    public class MaterialAdditionalInfo
    {
        public MaterialAdditionalInfo()
        {
            Params = new Dictionary<string, string>();
        }

        [ProtoMember(1)]
        public virtual IDictionary<string, string> Params { get; protected set; }
    }
}
