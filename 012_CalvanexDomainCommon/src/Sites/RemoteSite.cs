/*
 * A site of kind Remote with an offline flag and a binding key.
 */
namespace Calvanex.Domain.Common.Sites
{
	public class RemoteSite : Site
	{
		public virtual bool IsOffline { get; set; }

		public override SiteType SiteType => SiteType.Remote;

		public virtual string BindingKey { get; set; }
	}
}
