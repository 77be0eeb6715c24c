/*
 * Protobuf holder of string parameters for tickets. The dictionary starts empty and only
 * subclasses can replace it.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[ProtoContract]
[PublicAPI]
public class TicketsInfo
{
    public TicketsInfo()
    {
        Params = new Dictionary<string, string>();
    }

    [ProtoMember(1)]
    public IDictionary<string, string> Params
    {
        get;
        protected set;
    }
}
