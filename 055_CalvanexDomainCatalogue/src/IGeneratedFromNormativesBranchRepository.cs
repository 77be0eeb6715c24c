/*
 * Stores user branches generated from normatives. On top of sharing and basic repository calls it
 * checks whether a name exists, creates or updates a branch from code, name, profession, excerpt,
 * ticket options and topic weights, generates or deletes a branch's tickets by id, and provides
 * excerpt topic distributions.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;

namespace Calvanex.Domain.Catalogue
{
    public interface IGeneratedFromNormativesBranchRepository : IShareableMaterialBranchRepository<GeneratedFromNormativesUserMaterialBranch>, INormativeExcerptTopicDistributionProvider
    {
        bool Exists(string name);
        /// <summary>
        /// Topic weights here are keyed by int, unlike the NormativeExcerptTopic keys of
        /// ITestFromNormatives.
        /// </summary>
        GeneratedFromNormativesUserMaterialBranch Include(
            string code,
            string name,
            Profession profession,
            NormativeExcerpt excerpt,
            ITicketOptions options,
            IDictionary<int, double> topicDistribution
        );
        GeneratedFromNormativesUserMaterialBranch Update(
            int id,
            string code,
            string name,
            Profession profession,
            NormativeExcerpt excerpt,
            ITicketOptions options,
            IDictionary<int, double> topicDistribution);
        void GenerateTickets(int branchId);
        void DeleteTickets(int branchId);
    }
}
