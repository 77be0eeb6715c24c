/*
 * A site kind that adds an offline flag and a binding key.
 */
namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class RemoteSiteSchema : SiteSchema
    {
        public virtual bool IsOffline { get; set; }

        public virtual string BindingKey { get; set; }
    }
}
