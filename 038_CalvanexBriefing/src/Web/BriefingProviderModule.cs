/*
 * Routes requests under !/briefings/ to one BriefingContentHandler per module instance.
 */
using System.Web;

namespace Calvanex.Briefing.Web
{
	public class BriefingProviderModule : SystemHttpModule<BriefingContentHandler>
	{
		public BriefingProviderModule()
			: base("briefings")
		{
		}
	}
}
