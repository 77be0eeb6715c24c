/*
 * Defines maps on AutoMapper's static Mapper. One set turns stored exam attempts, with their
 * cached course, employee, questions and answers, into the sync contract's Attempt. The other
 * turns knowledge-control schedule requests into the repository's ProfileResultsFilter and
 * PagingValues, and its reduced results into ScheduleRecord. Members without a ForMember rule are
 * copied by matching names, which is AutoMapper's default.
 */
using System.Linq;
using AutoMapper;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using CachedCourseSchema = Calvanex.Domain.Exam.Entities.CachedCourseSchema;

namespace Calvanex.Service.Implementation.EntityMapping
{
    /// <summary>
    /// The services' AutoMapper maps, registered once on its static configuration (each service's
    /// static constructor calls the maps it reads).
    /// </summary>
    public static class MapCreator
    {
        /// <summary>
        /// A stored attempt as the sync service hands it on: the reverse of the converters that
        /// store a received one (017's AttemptsMapper).
        /// </summary>
        public static void CreateAttemptsMap()
        {
            // The schema keeps exam settings in a Settings object, while the contract has them
            // flat, with LoginType, RegistrationType and TimeMode as their int values. Course,
            // Employee, Group, Ticket and the question tasks come from the schema's Mapped
            // references through the maps below. ExamResponsible is only the person's full name,
            // or null when there is none. Tasks go out sorted by Order, whatever order the schema
            // holds them in.
            Mapper.CreateMap<ExamAttemptSchema, Attempt>()
                .ForMember(a => a.AllowNavigateQuestions, opt => opt.MapFrom(s => s.Settings.AllowNavigateQuestions))
                .ForMember(a => a.LoginType, opt => opt.MapFrom(s => (int)s.Settings.LoginType))
                .ForMember(a => a.RegistrationType, opt => opt.MapFrom(s => (int)s.Settings.RegistrationType))
                .ForMember(a => a.ShuffleAnswers, opt => opt.MapFrom(s => s.Settings.ShuffleAnswers))
                .ForMember(a => a.TimeLimit, opt => opt.MapFrom(s => s.Settings.TimeLimit))
                .ForMember(a => a.TimeMode, opt => opt.MapFrom(s => (int)s.Settings.TimeMode))
                .ForMember(a => a.Course, opt => opt.MapFrom(s => s.TestMapped))
                .ForMember(a => a.Employee, opt => opt.MapFrom(s => s.EmployeeMapped))
                .ForMember(a => a.Group, opt => opt.MapFrom(s => s.GroupMapped))
                .ForMember(a => a.Ticket, opt => opt.MapFrom(s => s.TicketMapped))
                .ForMember(a => a.ExamResponsible, opt => opt.MapFrom(s => s.ResponsiblePersoneMapped == null ? null : s.ResponsiblePersoneMapped.FullName))
                .ForMember(a => a.Tasks, opt => opt.MapFrom(s => s.TasksMapped.OrderBy(t => t.Order)))
                // Each question's topic belongs to the attempt's course.
                .AfterMap((s, a) =>
                {
                    // The Where skips tasks without a question or topic, since the assignment
                    // would otherwise dereference null.
                    foreach (var task in a.Tasks.Where(t => t.Question != null && t.Question.Topic != null))
                    {
                        task.Question.Topic.Course = a.Course;
                    }
                });

            Mapper.CreateMap<CachedCourseSchema, Course>();
            Mapper.CreateMap<CachedGroupSchema, Group>();
            Mapper.CreateMap<CachedTicketSchema, Ticket>();
            Mapper.CreateMap<CachedEmployeePositionSchema, Position>();
            // Company is flattened to its name, or null when the employee has none. Positions come
            // through the position map above.
            Mapper.CreateMap<CachedEmployeeSchema, Employee>()
                .ForMember(e => e.Company, opt => opt.MapFrom(s => s.CompanyMapped == null ? null : s.CompanyMapped.Name))
                .ForMember(e => e.Positions, opt => opt.MapFrom(s => s.PositionsListMapped));

            // AsnwerTimestamp is the contract's member name as spelled, so matching by name alone
            // would not pair it with AnswerTimestamp.
            Mapper.CreateMap<AttemptQuestionTaskSchema, QuestionTask>()
                .ForMember(t => t.AsnwerTimestamp, opt => opt.MapFrom(s => s.AnswerTimestamp))
                .ForMember(t => t.Question, opt => opt.MapFrom(s => s.QuestionMapped));
            // AllowMultiple is true only for CourseAnswerType.Multiple and false for any other
            // answer type.
            Mapper.CreateMap<CachedQuestionSchema, Question>()
                .ForMember(q => q.AllowMultiple, opt => opt.MapFrom(s => s.AnswerType == CourseAnswerType.Multiple))
                .ForMember(q => q.Topic, opt => opt.MapFrom(s => s.TopicMapped))
                .ForMember(q => q.Answers, opt => opt.MapFrom(s => s.AnswersMapped));
            Mapper.CreateMap<CachedAnswerSchema, Answer>();
            // Course is ignored here because the attempt map's AfterMap fills it from the attempt.
            Mapper.CreateMap<CachedTopicSchema, Topic>()
                .ForMember(t => t.Course, opt => opt.Ignore());
        }

        /// <summary>
        /// The schedule requests as the profile results filter and paging the repository reads,
        /// and a reduced profile result as a schedule record.
        /// </summary>
        public static void CreateFilterScheduleMap()
        {
            // The request's Employees, FromDate and ToDate become the filter's EmployeeIds,
            // DateBegin and DateEnd.
            Mapper.CreateMap<Contract.KnowledgeControl.Schedule.ForEmployee.GetKnowledgeControlForEmployees, ProfileResultsFilter>()
                .ForMember(f => f.EmployeeIds, opt => opt.MapFrom(s => s.Employees))
                .ForMember(f => f.DateBegin, opt => opt.MapFrom(s => s.FromDate))
                .ForMember(f => f.DateEnd, opt => opt.MapFrom(s => s.ToDate));
            // Same renames as above, plus Overdue: a missing value becomes 0, so Overdue null
            // gives 0 and Overdue 3 stays 3.
            Mapper.CreateMap<Contract.KnowledgeControl.Schedule.FilterSchedule.Filter, ProfileResultsFilter>()
                .ForMember(f => f.EmployeeIds, opt => opt.MapFrom(s => s.Employees))
                .ForMember(f => f.DateBegin, opt => opt.MapFrom(s => s.FromDate))
                .ForMember(f => f.DateEnd, opt => opt.MapFrom(s => s.ToDate))
                .ForMember(f => f.Overdue, opt => opt.MapFrom(s => s.Overdue ?? 0));
            // Without a Page, both PageSize and PageNumber are null.
            Mapper.CreateMap<Contract.KnowledgeControl.Schedule.FilterSchedule.FilterSchedule, PagingValues>()
                .ForMember(p => p.PageSize, opt => opt.MapFrom(s => s.Page == null ? null : s.Page.PageSize))
                .ForMember(p => p.PageNumber, opt => opt.MapFrom(s => s.Page == null ? null : s.Page.PageNumber));
            // Employee and Profile are built from the flat id and name columns. IsUnscheduled is
            // true only when ExamType is Unscheduled.
            Mapper.CreateMap<ReducedFlattenedProfileResult, Contract.KnowledgeControl.Schedule.FilterSchedule.ScheduleRecord>()
                .ForMember(r => r.Employee, opt => opt.MapFrom(s => new Contract.KnowledgeControl.Employee { Id = s.EmployeeId, FullName = s.EmployeeFullName }))
                .ForMember(r => r.Profile, opt => opt.MapFrom(s => new Contract.KnowledgeControl.Profile { Id = s.ProfileId, Title = s.ProfileName }))
                .ForMember(r => r.IsUnscheduled, opt => opt.MapFrom(s => s.ExamType == ProfileExamType.Unscheduled));
        }
    }
}
