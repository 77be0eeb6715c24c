/*
 * Plugs briefings into the generic material loader. It supplies the 'briefings' directory, the
 * '.ebp' extension and a factory that wraps each package reader in an EbpBriefingFacade.
 */
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Briefings
{
    public class EbpBriefingLoader: MaterialLoaderBase<IBriefingFacade>
    {
        protected override string MaterialsDirectory { get { return "briefings"; } }

        protected override string MaterialExtension { get { return ".ebp"; } }

        protected override IBriefingFacade CreateFacade(ICoursePackageReader reader)
        {
            return new EbpBriefingFacade(reader);
        }
    }
}
