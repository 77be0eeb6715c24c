/*
 * Base for sites; each subclass reports its kind through SiteType.
 */
namespace Calvanex.Domain.Common.Sites
{
	public abstract class Site
	{
		public abstract SiteType SiteType { get; }
	}
}
