/*
 * A site of kind CurrentNode that adds no data.
 */
namespace Calvanex.Domain.Common.Sites
{
	public class CurrentNodeSite : Site
	{
		public override SiteType SiteType => SiteType.CurrentNode;
	}
}
