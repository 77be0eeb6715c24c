/*
 * Generates tickets either from topics or from question groups that each carry a double weight,
 * and also supplies tickets info and a generator document. The generic form types the input
 * groups, the question representors and the output tickets, while the non-generic form takes and
 * returns plain objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Courses.Tickets {
	public interface ITicketGenerator {
		TicketsInfo GetInfo();

		Stream OpenGeneratorDocument();

		IEnumerable<object> GenerateTickets(IList<object> topics);
		IEnumerable<object> GenerateTickets(IDictionary<IEnumerable<object>, double> distribution);
	}

	public interface ITicketGenerator<TInput, TRepresentor, TOutput> : ITicketGenerator
		where TInput : class, IQuestionGroup<TRepresentor>
		where TOutput : class, IQuestionGroup<TRepresentor> {
		IEnumerable<TOutput> GenerateTickets(IList<TInput> topics);
		IEnumerable<TOutput> GenerateTickets(IDictionary<IEnumerable<TRepresentor>, double> distribution);
	}
}
