/*
 * Converts batches of sync-service attempts into ExamAttemptSchema entities. It uses a
 * thread-static context that holds the concrete converters from this namespace. The static
 * constructor registers the AutoMapper maps once, before the first instance is created. The
 * instance constructor then adds the repository factory and site to the context's container, so
 * the converters that need them can be built when they are resolved.
 */
using Funq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;
using System;

namespace Calvanex.Logic.Converters.Attempts
{
    public class BatchAttemptsConverter : BatchConverter<Attempt, ExamAttemptSchema>
    {
        static BatchAttemptsConverter()
        {
            AttemptsMapper.CreateMap();
        }

        public BatchAttemptsConverter(IRepositoryFactory repositoryFactory, ForeignNodeSiteSchema site)
            : base(AttemptsMapper.CreateThreadStaticContext<
                AttemptConverter,
                CourseConverter,
                EmployeeConverter,
                PositionsConverter,
                CompanyConverter,
                TicketConverter,
                TopicConverter,
                GroupConverter,
                ExamResponsibleConverter,
                QuestionConverter>())
        {
            if (repositoryFactory == null) {
                throw new ArgumentNullException("repositoryFactory");
            }
            if (site == null) {
                throw new ArgumentNullException("site");
            }

            // These registrations supply the constructor arguments of converters such as
            // AttemptConverter, which takes both the factory and the site.
            Context.Container.Register(repositoryFactory);
            Context.Container.Register(site);
            RegisterDebugCounters(Context.Container);
        }

        protected override IConverter<Attempt, ExamAttemptSchema> GetRootConverter()
        {
            // The root converter is whatever is registered for Attempt to ExamAttemptSchema, which
            // here is AttemptConverter.
            return Context.Container.Resolve<IConverter<Attempt, ExamAttemptSchema>>();
        }

        protected override void BeforeBatchConvert()
        {
            base.BeforeBatchConvert();
            ClearDebugCounters();
        }

        protected override void AfterBatchConvert()
        {
            base.AfterBatchConvert();
            LogDebugCounters();
        }

        protected static void RegisterDebugCounters(Container container)
        {
        }

        protected void ClearDebugCounters()
        {
        }

        protected void LogDebugCounters()
        {
        }
    }
}
