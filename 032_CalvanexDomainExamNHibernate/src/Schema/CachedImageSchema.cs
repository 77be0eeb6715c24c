/*
 * Plain storage record on top of Entity<int> for an image: a hash, a MIME type, a length and the
 * raw bytes.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedImageSchema : Entity<int>
    {
        public virtual string Hash { get; set; }
        public virtual string Mime { get; set; }
        public virtual int Length { get; set; }
        public virtual byte[] Data { get; set; }
    }
}
