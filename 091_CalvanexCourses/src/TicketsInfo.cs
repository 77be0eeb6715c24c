/*
 * Header of a package's tickets partition, holding free-form string parameters that start out
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses
{
    [ProtoContract]
    public class TicketsInfo
    {
        public TicketsInfo()
        {
            Params = new Dictionary<string, string>();
        }

        [ProtoMember(1)] 
        public IDictionary<String, String> Params { get; protected set; }
    }
}
