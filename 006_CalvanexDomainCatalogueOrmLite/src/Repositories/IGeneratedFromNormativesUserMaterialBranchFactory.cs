/*
 * Builds a GeneratedFromNormativesUserMaterialBranch entity from its DTO, using a supplied
 * provider for the topic distribution of normative excerpts.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public interface IGeneratedFromNormativesUserMaterialBranchFactory
    {
        GeneratedFromNormativesUserMaterialBranch Create(GeneratedFromNormativesMaterialBranchDto dto, INormativeExcerptTopicDistributionProvider distributionProvider);
    }
}
