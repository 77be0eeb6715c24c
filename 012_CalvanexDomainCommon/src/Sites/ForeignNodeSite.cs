/*
 * A site of kind ForeignNode that refers to another Node.
 */
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Common.Sites
{
	public class ForeignNodeSite : Site
	{
		public virtual Node Node { get; set; }

		public override SiteType SiteType => SiteType.ForeignNode;
	}
}
