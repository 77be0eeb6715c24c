/*
 * Converts a sync-service Attempt into an ExamAttemptSchema keyed by Guid, and ties every attempt
 * entity it creates to the site given when the converter is built.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using Calvanex.Service.Contract.SyncService.Attempts;

namespace Calvanex.Logic.Converters.Attempts
{
    public class AttemptConverter : DomainEntityConverter<Attempt, ExamAttemptSchema, Guid>
    {
        private ForeignNodeSiteSchema _site;

        public AttemptConverter(IRepositoryFactory repositoryFactory, ForeignNodeSiteSchema site) 
            : base(repositoryFactory)
        {
            // The site is required up front because CreateNewEntity stamps it onto every new
            // entity and never checks it again.
            if (site == null) {
                throw new ArgumentNullException("site");
            }

            _site = site;
        }

        protected override bool ForceSaveToRepository {
            get { return true; }
        }

        protected override ExamAttemptSchema CreateNewEntity(Attempt source)
        {
            // The base class builds the entity first, and the site is assigned afterwards.
            ExamAttemptSchema result = base.CreateNewEntity(source);
            result.SiteMapped = _site;
            return result;
        }
    }
}
