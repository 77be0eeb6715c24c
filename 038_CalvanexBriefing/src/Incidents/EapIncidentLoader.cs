/*
 * Configures the shared material loader for incidents: it looks for .eap packages in the incidents
 * directory and wraps each opened reader in an EapIncidentFacade.
 */
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Incidents
{
    public class EapIncidentLoader : MaterialLoaderBase<IIncidentFacade>
    {
        public EapIncidentLoader()
        {
        }

        protected override string MaterialsDirectory
        {
            get { return "incidents"; }
        }

        protected override string MaterialExtension
        {
            get { return ".eap"; }
        }

        protected override IIncidentFacade CreateFacade(ICoursePackageReader reader)
        {
            return new EapIncidentFacade(reader);
        }
    }
}
