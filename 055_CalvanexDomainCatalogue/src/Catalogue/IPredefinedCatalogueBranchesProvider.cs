/*
 * Exposes fixed personal catalogue branches: a normative branch with its default sub-branch, a
 * personal branch with uploaded and generated sub-branches, and a lookup of a normative sub-branch
 * by name.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IPredefinedCatalogueBranchesProvider
    {
        ContainerBranch PersonalNormativeBranch { get; }
        ContainerBranch PersonalNormativeDefaultSubBranch { get; }
        ContainerBranch PersonalBranch { get; }
        ContainerBranch PersonalUploadedSubBranch { get; }
        ContainerBranch PersonalGeneratedSubBranch { get; }
        ContainerBranch GetPersonalNormativeSubBranch(string name);
    }
}
