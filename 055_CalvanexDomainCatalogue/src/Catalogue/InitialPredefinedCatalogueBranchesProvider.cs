using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// crutchy, but we need it to sort out initial branches... can't truly inject them
    /// </summary>
    public class InitialPredefinedCatalogueBranchesProvider : PredefinedCatalogueBranchesProviderBase
    {
        /// <summary>
        /// Returns a new branch on every call, with no UniqueId set. It is not added to
        /// PersonalNormativeBranch.SubNodes, and its CatalogueType is Normative while the parent's
        /// is Course.
        /// </summary>
        public override ContainerBranch GetPersonalNormativeSubBranch(string name)
        {
            return new SimpleContainerBranch(this.PersonalNormativeBranch)
            {
                Name = name,
                Order = 100000,
                Origin = CourseSource.GeneratedFromNormatives,
                CatalogueType = MaterialType.Normative
            };
        }
    }
}
