/*
 * Persisted image bytes stored together with their hash, MIME type and length.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public class CachedImage : Entity<Int32>
    {
        public virtual String Hash { get; set; }
        public virtual String Mime { get; set; }
        public virtual Int32 Length { get; set; }
        public virtual Byte[] Data { get; set; }
    }
}
