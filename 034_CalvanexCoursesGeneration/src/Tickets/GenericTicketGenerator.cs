/*
 * Builds exam tickets, each holding a fixed number of distinct questions drawn from question
 * groups. Without a per-topic distribution, questions are taken round-robin across the non-empty
 * topics. With one, each group gets a per-ticket quota, either computed from a percentage or taken
 * as an absolute count, and each ticket is filled group by group up to those quotas. Subclasses
 * only turn a ticket number and its question list into the output type through CreateOutput.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Generation.Tickets.Format;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Generation.Tickets
{
	public abstract class GenericTicketGenerator<TInput, TRepresentor, TOutput> : ITicketGenerator, ITicketGenerator<TInput, TRepresentor, TOutput>
		where TInput : class, IQuestionGroup<TRepresentor>
		where TOutput : class, IQuestionGroup<TRepresentor>
	{
		protected int TicketsAmount { get; private set; }
		protected int QuestionsInTicket { get; private set; }

		protected TopicDistributionType TopicDistributionType { get; private set; }

		IList<GeneratorDocument.Topic> _topics;
		string _generatorDocPath;
		protected int MaxErrors { get; private set; }

		#region Fields

		#region methods
		/// <summary>
		/// Turns a percentage into a whole quota and reports the dropped fraction. With ticketSize
		/// 10 and percent 25, 2.5 gives 2 with modulo 0.5. With percent 5, 0.5 would truncate to 0,
		/// so 1 is returned with modulo 0, which keeps every nonzero group in the ticket.
		/// </summary>
		protected virtual int CountQuestions(int ticketSize, double percent, out double modulo)
		{
			modulo = 0;
			if (percent == 0)
				return 0;
			double floatingQuestionCountInTheme = ticketSize * percent / 100;
			int questionCountInTheme = (int)floatingQuestionCountInTheme;
			modulo = floatingQuestionCountInTheme - questionCountInTheme;
			if (questionCountInTheme > 0)
				return questionCountInTheme;
			else
			{
				modulo = 0;
				return 1;
			}
		}
		#endregion

		#endregion
		#region .ctor

		/// <summary>
		/// Only this constructor sets the topic list and file path; with the numeric constructor
		/// both stay null, which selects the round-robin path and makes OpenGeneratorDocument
		/// return null.
		/// </summary>
		public GenericTicketGenerator(GeneratorDocument document)
			: this(document.TicketsAmount, document.TicketSize, document.ErrorCount, document.TopicDistributionType)
		{
			_generatorDocPath = document.Path;
			_topics = document.Topics;
		}

		public GenericTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors, TopicDistributionType distributionType)
		{
			TicketsAmount = ticketsAmount;
			TopicDistributionType = distributionType;
			QuestionsInTicket = questionsInTicket;
			MaxErrors = maxErrors;
		}

		public System.IO.Stream OpenGeneratorDocument()
		{
			if (_generatorDocPath == null || !System.IO.File.Exists(_generatorDocPath))
				return null;

			return System.IO.File.Open(_generatorDocPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
		}

		#endregion
		#region IInfoProvider Members

		public TicketsInfo GetInfo()
		{
			return new TicketsInfo
			{
				Params =
				{
					{ "MaxErrors", this.MaxErrors.ToString() },
					{ "TicketsAmount", this.TicketsAmount.ToString() },
					{ "QuestionsInTicket", this.QuestionsInTicket.ToString() }
				}
			};
		}

		#endregion
		#region IEntityGenerator<TOutput> Members

		public IEnumerable<TOutput> GenerateTickets(IList<TInput> topics, bool isQuestionnaire)
		{
			// Because the method is an iterator, this check only runs when the result is first
			// enumerated.
			if (topics.SelectMany(t => t.Questions).Count() < QuestionsInTicket)
				throw new InvalidOperationException("Amount of questions in ticket should be less or equal than amount of questions in course");

			if (_topics != null)
			{
				// Topic numbers are 1-based positions in the topics list, so Number 1 maps to
				// topics[0]; Percent becomes the group value, and the number becomes the name
				// reported when that group runs short.
				var distribution = _topics.ToDictionary(k => topics[k.Number - 1].Questions.AsEnumerable(), v => new QuestionGroupInfo { Value = v.Percent, OwnerName = v.Number.ToString() });
				foreach (var ticket in GenerateTickets(distribution, isQuestionnaire))
					yield return ticket;
			}
			else
			{
				// Only topics with questions enter the outer queue, which hands out one question
				// per topic in turn.
				var queue = new CycledQueue<CycledQueue<TRepresentor>>(topics.Where(t => t.Questions.Any()).Select(t => new CycledQueue<TRepresentor>(t.Questions)).ToList());

				for (int currentTicketNumber = 0; currentTicketNumber < TicketsAmount; currentTicketNumber++)
				{
					var ticketQuestions = new List<TRepresentor>(QuestionsInTicket);
					while (ticketQuestions.Count < QuestionsInTicket)
					{
						var question = queue.Dequeue().Dequeue();
						// A question already in the ticket is skipped and another is drawn, so
						// tickets hold distinct questions.
						if (!ticketQuestions.Contains(question))
							ticketQuestions.Add(question);
					}
					yield return CreateOutput(currentTicketNumber + 1, ticketQuestions);
				}
			}
		}

		IEnumerable<TOutput> GenerateTicketsInternal(IDictionary<IEnumerable<TRepresentor>, QuestionGroupInfo> distribution, bool isQuestionnaire)
		{
			var rand = new Random();

			//формирование очередей
			var questionCountMustBeInTicketForTheme = new Dictionary<Guid, int>(distribution.Count);
			var moduloForTheme = new List<Tuple<Guid, double>>(distribution.Count);
			var queues = new CycledQueue<CycledQueue<TRepresentor>>(distribution.Select(d =>
				{
					double modulo = 0;
					// Under PercentageRatio the value is a percentage converted into a quota;
					// under any other type it is truncated and used as the group's absolute
					// question count.
					int count = TopicDistributionType == TopicDistributionType.PercentageRatio ? CountQuestions(QuestionsInTicket, d.Value.Value, out modulo) : (int)d.Value.Value;
					if (count <= 0)
						return null;
					if (d.Key.Count() < count)
						throw new NotEnoughQuestionsForGroupException(d.Value.OwnerName);

					var q = new CycledQueue<TRepresentor>(d.Key, 0, !isQuestionnaire, true);
					questionCountMustBeInTicketForTheme.Add(q.Id, count);
					moduloForTheme.Add(new Tuple<Guid, double>(q.Id, modulo));
					return q;
				}).Where(q => q != null).ToList());

			//расчет необходимого количества вопросов
			if (TopicDistributionType == TopicDistributionType.PercentageRatio)
			{
				int currentSum = questionCountMustBeInTicketForTheme.Sum(x => x.Value);
				// Each leftover slot goes to a different group, one per group, so a shortfall
				// larger than the group count cannot be covered.
				if (QuestionsInTicket - currentSum > queues.Count)
					throw new NotEnoughQuestionsForGroupException(null);
				// Largest-remainder rounding: for a ticket of 10 with 45, 35 and 20 percent, the
				// quotas 4, 3 and 2 leave one slot. It goes to the first group with the top
				// fraction, 0.5, because OrderByDescending keeps list order on ties.
				var orderedQueueIds = new Queue<Guid>(moduloForTheme.OrderByDescending(x => x.Item2).Select(x => x.Item1));

				for (; currentSum < QuestionsInTicket; currentSum++)
				{
					var id = orderedQueueIds.Dequeue();
					questionCountMustBeInTicketForTheme[id]++;
				}
			}
			int quotaSum = questionCountMustBeInTicketForTheme.Sum(x => x.Value);
			// Absolute counts get no top-up, so quotas summing below the ticket size fail here; a
			// larger sum is allowed and trimmed later.
			if (quotaSum < QuestionsInTicket)
				throw new NotEnoughQuestionsException(quotaSum, QuestionsInTicket);
			for (int currentTicketNumber = 0; currentTicketNumber < TicketsAmount; currentTicketNumber++)
			{
				var questionCountInCurrentTicketForTheme = new Dictionary<Guid, int>(queues.Count);
				foreach (var subQueue in queues.BaseCollection)
				{
					questionCountInCurrentTicketForTheme.Add(subQueue.Id, 0);
				}
				var ticketQuestions = new List<TRepresentor>(QuestionsInTicket);
				// Each dequeued group is filled to its full quota before the cycle moves on, and
				// groups already at their quota add nothing.
				while (ticketQuestions.Count < QuestionsInTicket)
				{
					var queue = queues.Dequeue();
					int dequeuesSinceNewQuestion = 0;
					// Counts dequeues since the last new question. A full pass over a group
					// that adds nothing throws instead of looping.
					while (questionCountInCurrentTicketForTheme[queue.Id] < questionCountMustBeInTicketForTheme[queue.Id])
					{
						var question = queue.Dequeue();
						if (!ticketQuestions.Contains(question))
						{
							questionCountInCurrentTicketForTheme[queue.Id]++;
							ticketQuestions.Add(question);
							dequeuesSinceNewQuestion = 0;
						}
						dequeuesSinceNewQuestion += 1;
						if (dequeuesSinceNewQuestion > queue.BaseCollection.Count())
							throw new NotEnoughQuestionsException(ticketQuestions.Count, this.QuestionsInTicket);
					}
				}
				// Shuffling depends on an application setting and is skipped for questionnaires.
				if (JALNOTIX.Core.Properties.Settings.Default.ShuffleTicketTopic && !isQuestionnaire)
					ticketQuestions = ticketQuestions.OrderBy(q => rand.Next()).ToList();
				// When quotas sum above the ticket size, the last group filled overshoots, and the
				// excess is cut from the end of the list after any shuffle.
				if (ticketQuestions.Count > QuestionsInTicket)
					ticketQuestions = ticketQuestions.Take(QuestionsInTicket).ToList();
				yield return CreateOutput(currentTicketNumber + 1, ticketQuestions);
			}
		}

		public IEnumerable<TOutput> GenerateTickets(IDictionary<IEnumerable<TRepresentor>, QuestionGroupInfo> distribution, bool isQuestionnaire)
		{
			// Unlike the list overload, this total check runs eagerly; the quota checks inside
			// GenerateTicketsInternal wait for enumeration.
			if (distribution.Keys.SelectMany(k => k).Count() < QuestionsInTicket)
				throw new NotEnoughQuestionsException(distribution.Keys.SelectMany(k => k).Count(), QuestionsInTicket);

			return GenerateTicketsInternal(distribution, isQuestionnaire);
		}

		TicketsInfo ITicketGenerator.GetInfo()
		{
			return GetInfo();
		}

		IEnumerable<object> ITicketGenerator.GenerateTickets(IList<object> topics, bool isQuestionnaire)
		{
			// A list already of the input type is passed through as is; otherwise every element is
			// cast, and a mismatched element throws InvalidCastException.
			return GenerateTickets(topics as IList<TInput> ?? topics.Cast<TInput>().ToList(), isQuestionnaire);
		}

		IEnumerable<object> ITicketGenerator.GenerateTickets(IDictionary<IEnumerable<object>, double> distribution, bool isQuestionnaire)
		{
			// Each double becomes a group value with no owner name, so a shortage in a group is
			// reported with a null name.
			var result = distribution.ToDictionary(k => (IEnumerable<TRepresentor>)k.Key, v => new QuestionGroupInfo { Value = v.Value });
			return GenerateTickets(result, isQuestionnaire);
		}

		#endregion
		protected abstract TOutput CreateOutput(int number, IList<TRepresentor> questions);
	}

	/// <summary>
	/// Value is a percentage under PercentageRatio and an absolute count otherwise.
	/// </summary>
	public class QuestionGroupInfo
	{
		public double Value { get; set; }
		public string OwnerName { get; set; }
	}

	public class NotEnoughQuestionsException : Exception
	{
		public NotEnoughQuestionsException(int questionsCount, int questionsInTicket)
			: base("Not enough questions")
		{
			// QuestionsCount holds the total available, the quota sum or the count gathered so
			// far, depending on which check threw.
			this.QuestionsCount = questionsCount;
			this.QuestionsInTicket = questionsInTicket;
		}
		public int QuestionsCount { get; set; }
		public int QuestionsInTicket { get; set; }
	}
}
