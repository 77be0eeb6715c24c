/*
 * Names of the briefings and instructions attached to something, carried as a JSON string.
 */
using System;
using System.Collections.Generic;
using ServiceStack.Text;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class AttachedMaterials
    {
        public ICollection<string> BriefingsNames { get; set; }
        public ICollection<string> InstructionsNames { get; set; }

        /// <summary>
        /// Serialize and Deserialize round-trip through ServiceStack's JsonSerializer, so a string
        /// produced here can be read back with Deserialize.
        /// </summary>
        public string Serialize()
        {
            return JsonSerializer.SerializeToString(this);
        }

        public static AttachedMaterials Deserialize(String data)
        {
            return JsonSerializer.DeserializeFromString<AttachedMaterials>(data);
        }
    }
}
