/*
 * Groups the five normative-related repositories into one object that can be passed around as a
 * unit: normatives, branches generated from normatives, excerpts, excerpt topics and professions.
 * The constructor throws ArgumentNullException, naming the parameter, for any null repository, so
 * every property is non-null once the object exists. Private setters keep the set fixed for the
 * object's life.
 */
using System;
using Calvanex.Domain.Catalogue.Normatives;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class NormativesNodeIsolatedAccessor
    {
        public INormativeRepository NormativeRepository { get; private set; }
        public IGeneratedFromNormativesBranchRepository BranchRepository { get; private set; }
        public INormativeExcerptRepository ExcerptRepository { get; private set; }
        public INormativeExcerptTopicRepository TopicRepository { get; private set; }
        public IProfessionRepository ProfessionRepository { get; private set; }

        public NormativesNodeIsolatedAccessor(
            INormativeRepository normativeRepository,
            IGeneratedFromNormativesBranchRepository branchRepository,
            INormativeExcerptRepository excerptRepository,
            INormativeExcerptTopicRepository topicRepository,
            IProfessionRepository professionRepository)
        {
            // All null checks run before any assignment, so a failing call leaves no partly filled
            // object behind.
            if (normativeRepository == null)
                throw new ArgumentNullException("normativeRepository");
            if (branchRepository == null)
                throw new ArgumentNullException("branchRepository");
            if (excerptRepository == null)
                throw new ArgumentNullException("excerptRepository");
            if (topicRepository == null)
                throw new ArgumentNullException("topicRepository");
            if (professionRepository == null)
                throw new ArgumentNullException("professionRepository");

            NormativeRepository = normativeRepository;
            BranchRepository = branchRepository;
            BranchRepository = branchRepository;
            ExcerptRepository = excerptRepository;
            TopicRepository = topicRepository;
            ProfessionRepository = professionRepository;
        }
    }
}
