/*
 * Sets up the AutoMapper maps from a sync-service Attempt and its question tasks to
 * ExamAttemptSchema and AttemptQuestionTaskSchema, and builds the conversion contexts those maps
 * rely on. Related entities such as group, ticket, responsible person, employee, course and
 * question are not mapped field by field. ResolveAndConvert passes each one to the IConverter
 * registered for that source and target pair in the current ThreadStaticConversionContext's Funq
 * container. CreateMap must therefore run before mapping, and a context holding those converters
 * must be current while Mapper.Map runs.
 */
using System;
using System.Linq;
using AutoMapper;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using Funq;

namespace Calvanex.Logic.Converters.Attempts
{
    using Attempt = Calvanex.Service.Contract.SyncService.Attempts.Attempt;
    public static class AttemptsMapper
    {
        public static void CreateMap()
        {
            // The attempt type, site and IsDeleted are ignored, so the mapper leaves them to other
            // code, for example AttemptConverter.CreateNewEntity, which sets SiteMapped.
            Mapper.CreateMap<Attempt, ExamAttemptSchema>()
                .ForMember(a => a.AttemptTypeMapped, opt => opt.Ignore())
                .ForMember(a => a.SiteMapped, opt => opt.Ignore())
                .ForMember(a => a.IsDeleted, opt => opt.Ignore())
                .ForMember(a => a.TasksCount, opt => opt.MapFrom(a => a.Tasks.Count))
                .ForMember(a => a.TasksMapped, opt => opt.MapFrom(a => a.Tasks))
                .ForMember(a => a.Settings, opt => opt.ResolveUsing(a => new AttemptSettings {
                    AllowNavigateQuestions = a.AllowNavigateQuestions, 
                LoginType = (LoginType) a.LoginType, 
                RegistrationType = (RegistrationType) a.RegistrationType, 
                ShuffleAnswers = a.ShuffleAnswers, 
                TimeLimit = a.TimeLimit, 
                TimeMode = (ExamTimeLimit) a.TimeMode }))
                .ForMember(a => a.GroupMapped, opt => opt.ResolveUsing(ResolveAndConvert<Attempt, CachedGroupSchema>))
                .ForMember(a => a.TicketMapped, opt => opt.ResolveUsing(ResolveAndConvert<Attempt, CachedTicketSchema>))
                .ForMember(a => a.ResponsiblePersoneMapped, opt => opt.ResolveUsing(ResolveAndConvert<Attempt, CachedExamResponsibleSchema>))
                .ForMember(a => a.EmployeeMapped, opt => opt.ResolveUsing(ResolveAndConvert<Attempt, CachedEmployeeSchema>))
                .ForMember(a => a.TestMapped, opt => opt.ResolveUsing(a => ResolveAndConvert<Course, CachedCourseSchema>(a.Course)))
                .AfterMap(FixChildToParentReferences);


            // Used for each element of Attempt.Tasks when TasksMapped is filled.
            Mapper.CreateMap<QuestionTask, AttemptQuestionTaskSchema>()
                .ForMember(qt => qt.Id, opt => opt.Ignore())
                .ForMember(qt => qt.AttemptMapped, opt => opt.Ignore())
                .ForMember(qt => qt.AnswerTimestamp, opt => opt.MapFrom(qt => qt.AsnwerTimestamp))
                .ForMember(qt => qt.QuestionMapped, opt => opt.ResolveUsing(ResolveAndConvert<QuestionTask, CachedQuestionSchema>))
                .ForMember(qt => qt.GivenAnswerNumbersMapped, opt => opt.ResolveUsing(qt => string.Join(",", qt.GivenAnswerNumbers)));
        }

        private static void FixChildToParentReferences(Question source, CachedQuestionSchema destination)
        {
            foreach (CachedAnswerSchema answer in destination.AnswersMapped)
            {
                answer.QuestionMapped = destination;
            }
        }

        /// <summary>
        /// Sets each mapped task's AttemptMapped to the new attempt, so that both sides of the
        /// parent-child link refer to the same object.
        /// </summary>
        private static void FixChildToParentReferences(Attempt source, ExamAttemptSchema destination)
        {
            foreach (AttemptQuestionTaskSchema task in destination.TasksMapped)
            {
                task.AttemptMapped = destination;
            }
        }

        /// <summary>
        /// Registers each converter type against its IConverter interface in a new context's Funq
        /// container, using RegisterAs. The container builds the instances itself, so their
        /// constructor dependencies, such as IRepositoryFactory and ForeignNodeSiteSchema, must
        /// also be registered before anything is resolved.
        /// </summary>
        public static IConversionContext CreateThreadStaticContext<TAttemptConverter, TCourseConverter, TEmployeeConverter, TPositionsConverter, TCompanyConverter, TTicketConverter, TTopicConverter, TGroupConverter, TResponsibleConverter, TQuestionConverter>() 
            where TAttemptConverter : IConverter<Attempt, ExamAttemptSchema>
            where TCourseConverter : IConverter<Course, CachedCourseSchema>
            where TEmployeeConverter : IConverter<Attempt, CachedEmployeeSchema>
            where TPositionsConverter : IConverter<Position, CachedEmployeePositionSchema>
            where TCompanyConverter : IConverter<Employee, CachedCompanySchema>
            where TTicketConverter : IConverter<Attempt, CachedTicketSchema>
            where TTopicConverter : IConverter<Question, CachedTopicSchema>
            where TGroupConverter : IConverter<Attempt, CachedGroupSchema>
            where TResponsibleConverter : IConverter<Attempt, CachedExamResponsibleSchema>
            where TQuestionConverter : IConverter<QuestionTask, CachedQuestionSchema>
        {
            ThreadStaticConversionContext context = ThreadStaticConversionContext.Create();
            context.Container.RegisterAs<TAttemptConverter, IConverter<Attempt, ExamAttemptSchema>>();
            context.Container.RegisterAs<TCourseConverter, IConverter<Course, CachedCourseSchema>>();
            context.Container.RegisterAs<TEmployeeConverter, IConverter<Attempt, CachedEmployeeSchema>>();
            context.Container.RegisterAs<TPositionsConverter, IConverter<Position, CachedEmployeePositionSchema>>();
            context.Container.RegisterAs<TCompanyConverter, IConverter<Employee, CachedCompanySchema>>();
            context.Container.RegisterAs<TTicketConverter, IConverter<Attempt, CachedTicketSchema>>();
            context.Container.RegisterAs<TTopicConverter, IConverter<Question, CachedTopicSchema>>();
            context.Container.RegisterAs<TGroupConverter, IConverter<Attempt, CachedGroupSchema>>();
            context.Container.RegisterAs<TResponsibleConverter, IConverter<Attempt, CachedExamResponsibleSchema>>();
            context.Container.RegisterAs<TQuestionConverter, IConverter<QuestionTask, CachedQuestionSchema>>();

            return context;
        }

        /// <summary>
        /// Does the same as the generic overload but with ready-made converter instances. Every
        /// instance is required.
        /// </summary>
        public static IConversionContext CreateThreadStaticContext(
            IConverter<Attempt, ExamAttemptSchema> attemptConverter,
            IConverter<Course, CachedCourseSchema> courseConverter,
            IConverter<Attempt, CachedEmployeeSchema> employeeConverter,
            IConverter<Position, CachedEmployeePositionSchema> positionsConverter,
            IConverter<Employee, CachedCompanySchema> companyConverter,
            IConverter<Attempt, CachedTicketSchema> ticketConverter,
            IConverter<Question, CachedTopicSchema> topicConverter,
            IConverter<Attempt, CachedGroupSchema> groupConverter,
            IConverter<Attempt, CachedExamResponsibleSchema> responsibleConverter,
            IConverter<QuestionTask, CachedQuestionSchema> questionConverter)
        {
            if (attemptConverter == null) {
                throw new ArgumentNullException("attemptConverter");
            }
            if (courseConverter == null) {
                throw new ArgumentNullException("courseConverter");
            }
            if (employeeConverter == null) {
                throw new ArgumentNullException("employeeConverter");
            }
            if (positionsConverter == null) {
                throw new ArgumentNullException("positionsConverter");
            }
            if (companyConverter == null) {
                throw new ArgumentNullException("companyConverter");
            }
            if (ticketConverter == null) {
                throw new ArgumentNullException("ticketConverter");
            }
            if (topicConverter == null) {
                throw new ArgumentNullException("topicConverter");
            }
            if (groupConverter == null) {
                throw new ArgumentNullException("groupConverter");
            }
            if (responsibleConverter == null) {
                throw new ArgumentNullException("responsibleConverter");
            }
            if (questionConverter == null) {
                throw new ArgumentNullException("questionConverter");
            }

            ThreadStaticConversionContext context = ThreadStaticConversionContext.Create();
            // Register infers its key from the parameter's declared type, so each instance is
            // stored under its IConverter interface, which is the key ResolveAndConvert looks up.
            context.Container.Register(attemptConverter);
            context.Container.Register(courseConverter);
            context.Container.Register(employeeConverter);
            context.Container.Register(positionsConverter);
            context.Container.Register(companyConverter);
            context.Container.Register(ticketConverter);
            context.Container.Register(topicConverter);
            context.Container.Register(groupConverter);
            context.Container.Register(responsibleConverter);
            context.Container.Register(questionConverter);

            return context;
        }

        internal static TDestination ResolveAndConvert<TSource, TDestination>(TSource source)
        {
            // Resolves the converter for this TSource and TDestination pair from the current
            // context on every call. It fails if no current context holds a registration for that
            // pair.
            return ThreadStaticConversionContext.Current.Container.Resolve<IConverter<TSource, TDestination>>().Convert(source);
        }
    }
}
