using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Calvanex.Courses;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Generation.Tickets.Format;
#region Aggregation imports
using Calvanex.Courses.Generation.Aggregation;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Model.Dto;
#endregion
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public interface ICourseService
    {
        /// <summary>
        /// Создаёт электронный курс из файлов вопросов, тем и билетов, указанных в sources. Все вопросы, упомянутые в билетах, должны быть определены в файлах вопросов.
        /// </summary>
        /// <exception cref="CourseGenerationException">Ошибка в процессе создания курса из исходных данных</exception>
        /// <exception cref="CourseContentException">Исходные файлы являются неконсистентными: некоторые из вопросов, упомянутые в билетах, не определены ни в одном из файлов вопросов.</exception>
        void CreateCourse(
            ICourseSourcesInfoWithTicketGenerationInfoPath sources,
            CourseInfo info,
            Tickets.ITicketGenerator generator,
            bool encrypted,
            string output);

        TestGenerationResult CreateCourse(
            ISelfContainedCourseSourcesInfo sources,
            bool encrypted,
            string output);

        bool DeleteTicket(UserCourse course, Guid ticketId);

        void DeleteAllTickets(string path);

        /// <summary>
        /// Distribution keys here are topic Guids; the overload below keys topics by string.
        /// </summary>
        void GenerateTickets(string path, string newPath, int newVersion, Tickets.ITicketGenerator generator, System.Collections.Generic.IDictionary<Guid, double> topicsDistribution, TopicDistributionType distributionType);

        TestGenerationResult GenerateTickets(
            string baseCoursePath, 
            string newCoursePath, 
            CourseInfo newCourseInfo,
            ITicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> generator,
            IDictionary<string, double> topicsDistribution,
            TopicDistributionType distributionType);

        /// <summary>
        /// Course-based tests use aggregation tickets; regulation tests use a TopicDto, Guid and
        /// TicketDto generator instead.
        /// </summary>
        TestGenerationResult GenerateTest(CourseBasedTest test, string output, ITicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> generator);

        TestGenerationResult GenerateTest(AggregatableNormativeTestFacade facade, string output, ITicketGenerator<TopicDto, Guid, TicketDto> generator);

        /// <summary>
        /// T must be a reference type.
        /// </summary>
        T GetInfoFromNoEncryptedCourse<T>(string fileName) where T : class;
    }
}
