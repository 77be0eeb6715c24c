/*
 * Declares ticket generators for question groups. A non-generic base returns tickets as objects. A
 * generic variant is typed by input group, representor and output group, and a factory builds that
 * variant from ticket options and a topic distribution type. The input and output types must both
 * be reference types that implement IQuestionGroup over the same representor.
 */
using System.Collections.Generic;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Generation.Tickets
{
    public interface ITicketGenerator
    {
        TicketsInfo GetInfo();
        System.IO.Stream OpenGeneratorDocument();
        IEnumerable<object> GenerateTickets(IList<object> topics, bool isQuestionnaire);
        IEnumerable<object> GenerateTickets(IDictionary<IEnumerable<object>, double> distribution, bool isQuestionnaire);
    }

    public interface ITicketGeneratorFactory<TInput, TRepresentor, TOutput>
        where TInput : class, IQuestionGroup<TRepresentor>
        where TOutput : class, IQuestionGroup<TRepresentor>
    {
        ITicketGenerator<TInput, TRepresentor, TOutput> Create(ITicketOptions options, TopicDistributionType distributionType);
    }

    public interface ITicketGenerator<TInput, TRepresentor, TOutput> : ITicketGenerator
        where TInput : class, IQuestionGroup<TRepresentor>
        where TOutput : class, IQuestionGroup<TRepresentor>
    {
        IEnumerable<TOutput> GenerateTickets(IList<TInput> topics, bool isQuestionnaire);
        /// <summary>
        /// The base overload weights each topic set by a double, while this one pairs each set of
        /// representors with a QuestionGroupInfo.
        /// </summary>
        IEnumerable<TOutput> GenerateTickets(IDictionary<IEnumerable<TRepresentor>, QuestionGroupInfo> distribution,
                                             bool isQuestionnaire);
    }
}
