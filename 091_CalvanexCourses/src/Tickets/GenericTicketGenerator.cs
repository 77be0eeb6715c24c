/*
 * Builds numbered tickets of QuestionsInTicket questions. Without a generator document it cycles
 * round-robin through the topics; when a document lists topics with percentages, it draws a capped
 * random share from each topic. Subclasses only turn a finished list into output through
 * CreateOutput.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Tickets
{
    public abstract class GenericTicketGenerator<TInput, TRepresentor, TOutput> : ITicketGenerator, ITicketGenerator<TInput, TRepresentor, TOutput>
        where TInput : class, IQuestionGroup<TRepresentor>
        where TOutput : class, IQuestionGroup<TRepresentor>
    {
        IList<GeneratorDocument.Topic> _topics;
        string _generatorDocPath;
        protected int TicketsAmount { get; private set; }
        protected int QuestionsInTicket { get; private set; }
        protected int MaxErrors { get; private set; }

        protected abstract TOutput CreateOutput(int number, IList<TRepresentor> questions);

        /// <summary>
        /// Truncates toward zero, with a floor of one. For ticketSize 20: percent 12.5 gives 2, and
        /// percent 3 gives 0.6, so 1.
        /// </summary>
        protected virtual int CountQuestions(int ticketSize, double percent)
        {
            int n = (int)(ticketSize * percent / 100.0);
            return n > 0 ? n : 1;
        }

        public GenericTicketGenerator(GeneratorDocument document)
            : this(document.TicketsAmount, document.TicketSize, document.ErrorCount)
        {
            _generatorDocPath = document.Path;
            _topics = document.Topics;
        }
        public GenericTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors)
        {
            TicketsAmount = ticketsAmount;
            QuestionsInTicket = questionsInTicket;
            MaxErrors = maxErrors;
        }

        /// <summary>
        /// Returns null when built from plain numbers or when the file is missing; the caller owns
        /// and must dispose the returned stream.
        /// </summary>
        public Stream OpenGeneratorDocument()
        {
            if (
                _generatorDocPath == null ||
                !File.Exists(_generatorDocPath)
                )
                return null;

            return File.Open(_generatorDocPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public TicketsInfo GetInfo()
        {
            TicketsInfo result = new TicketsInfo();

            result.Params.Add("MaxErrors", MaxErrors.ToString());
            result.Params.Add("TicketsAmount", TicketsAmount.ToString());
            result.Params.Add("QuestionsInTicket", QuestionsInTicket.ToString());

            return result;
        }

        public IEnumerable<TOutput> GenerateTickets(IList<TInput> topics)
        {
            // This method is an iterator, so this check and everything below it run only when
            // enumeration starts, not at the call.
            if (topics.SelectMany(t => t.Questions).Count() < QuestionsInTicket)
                throw new InvalidOperationException("Amount of questions in ticket should be less or equal than amount of questions in course");

            if (_topics != null)
            {
                // A document topic's Number is a one-based index into topics. Keys compare by
                // reference, so two entries naming a topic whose Questions returns the same object
                // make ToDictionary throw ArgumentException.
                var dict = _topics.ToDictionary(k => topics[k.Number - 1].Questions.AsEnumerable(), v => (double)v.Percent);

                foreach (var r in GenerateTickets(dict))
                    yield return r;

                yield break;
            }

            // The outer queue yields the next topic that has questions, and that topic's queue
            // yields its next question in order; queues are not reset between tickets. For
            // example, with A{a1,a2}, B{b1} and two per ticket: ticket 1 gets a1, b1 and ticket 2
            // gets a2, b1.
            var queues = new CycledQueue<CycledQueue<TRepresentor>>(
                topics
                .Where(t => t.Questions.Any())
                .Select(t => new CycledQueue<TRepresentor>(t.Questions))
                .ToList()
            );

            for (int i = 0; i < TicketsAmount; i++)
            {
                var questions = new List<TRepresentor>(QuestionsInTicket);

                while (questions.Count < QuestionsInTicket)
                {
                    var question = queues.Dequeue().Dequeue();

                    if (!questions.Contains(question))
                        questions.Add(question);
                }

                yield return CreateOutput(i + 1, questions);
            }
        }

        private IEnumerable<TOutput> GenerateTicketsInternal(IDictionary<IEnumerable<TRepresentor>, double> distribution)
        {
            // Builds one randomized, non-restarting queue per entry, capped at its percentage
            // share and ordered by ascending cap, so each ticket fills from the smallest share
            // first.
            var queues = new CycledQueue<CycledQueue<TRepresentor>>(
                distribution
                .Select(d => new
                    {
                        Elements = d.Key,
                        Limit = CountQuestions(QuestionsInTicket, d.Value)
                    })
                .OrderBy(d => d.Limit)
                .Select(d => new CycledQueue<TRepresentor>(d.Elements, d.Limit))
                .ToList()
            );

            for (int i = 0; i < TicketsAmount; i++)
            {
                var questions = new List<TRepresentor>(QuestionsInTicket);

                while (questions.Count < QuestionsInTicket)
                {
                    //take questions from queue
                    var queue = queues.Dequeue();

                    // Drains this topic's share, stopping early once the ticket is full. With 10
                    // per ticket, shares of 50% and 30% give caps 5 and 3, which is 8 in total;
                    // the loop then returns to the 3-cap topic, reshuffled, until the ticket holds
                    // 10.
                    while (queue.HasItems)
                    {
                        var question = queue.Dequeue();

                        if (!questions.Contains(question))
                            questions.Add(question);

                        if (questions.Count == QuestionsInTicket)
                            break;
                    }

                    if (!queue.HasItems)
                        queue.Restart();
                }

                yield return CreateOutput(i + 1, questions);

                //restart queues for next ticket
                foreach (var q in queues.BaseCollection)
                    q.Restart();
                queues.Restart();
            }
        }

        public IEnumerable<TOutput> GenerateTickets(IDictionary<IEnumerable<TRepresentor>, double> distribution)
        {
            var allQuestionsCount = distribution.Keys
                .SelectMany(k => k)
                .Count();

            // Unlike the list overload, this check runs at the call, because only
            // GenerateTicketsInternal is an iterator. The count includes questions repeated across
            // entries.
            if (allQuestionsCount < QuestionsInTicket)
                throw new NotEnoughQuestionsException();

            return GenerateTicketsInternal(distribution);
        }
        #region Explicit Implementations
        TicketsInfo ITicketGenerator.GetInfo()
        {
            return GetInfo();
        }

        IEnumerable<object> ITicketGenerator.GenerateTickets(IList<object> topics)
        {
            // Uses the list as it is when it already has the right type; otherwise Cast copies it
            // and throws InvalidCastException on an element of another type.
            return GenerateTickets(topics as IList<TInput> ?? topics.Cast<TInput>().ToList());
        }

        IEnumerable<object> ITicketGenerator.GenerateTickets(IDictionary<IEnumerable<object>, double> distribution)
        {
            // Each key becomes a new lazy Cast wrapper, so the elements are cast only when the
            // queues enumerate them.
            return GenerateTickets(distribution.ToDictionary(k => k.Key.Cast<TRepresentor>(), v => v.Value));
        }
        #endregion
    }
}
