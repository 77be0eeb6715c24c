/*
 * Builds numbered exam tickets, each a list of question ids, from the settings of a generator
 * document. The public GenerateTickets first checks that the course holds enough questions for one
 * ticket. If the document lists topics, it pairs each listed topic number with that course topic's
 * questions and its percent or count, then passes through the private GenerateTickets check into
 * GenerateTicketsInternal. Otherwise it hands out questions topic by topic in turn. Both paths are
 * lazy iterators, so no work runs and no exception surfaces until the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using JetBrains.Annotations;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Courses.Generation.Tickets;

namespace Calvanex.Package.Implementation;

[UsedImplicitly]
public class DefaultTicketsGenerator : ITicketsGenerator
{
    /// <summary>
    /// The constructor copies these values once from the generator document, and all ticket
    /// generation reads them from here.
    /// </summary>
    private readonly int _ticketsAmount;
    private readonly int _questionsInTicket;
    private readonly TopicDistributionType _topicDistributionType;
    private readonly int _maxErrors;
    private readonly ZipArchiveEntry _generatorDocumentEntry;
    /// <summary>
    /// When this is null, the turn-by-turn path is used. Otherwise each entry's Number is a 1-based
    /// index into the topics passed to GenerateTickets.
    /// </summary>
    private readonly IList<GeneratorDocument.Topic> _topics;


    public DefaultTicketsGenerator(GeneratorDocument generatorDocument)
    {
        _ticketsAmount = generatorDocument.TicketsAmount;
        _questionsInTicket = generatorDocument.TicketSize;
        _maxErrors = generatorDocument.ErrorCount;
        _topicDistributionType = generatorDocument.TopicDistributionType;
        _generatorDocumentEntry = generatorDocument.ZipArchiveEntry;
        _topics = generatorDocument.Topics;
    }

    /// <summary>
    /// Reports the limits as strings under fixed keys. The distribution type and the topics are not
    /// included.
    /// </summary>
    public TicketsInfo GetInfo() => new()
    {
        Params =
        {
            { "MaxErrors", _maxErrors.ToString() },
            { "TicketsAmount", _ticketsAmount.ToString() },
            { "QuestionsInTicket", _questionsInTicket.ToString() },
        },
    };

    /// <summary>
    /// Opens the stored zip entry again on each call, and the caller owns the stream it returns.
    /// </summary>
    public Stream OpenGeneratorDocument()
    {
        return _generatorDocumentEntry.Open();
    }


    public IEnumerable<TicketDto> GenerateTickets(IList<TopicDto> topics)
    {
        // Counts every question id across all topics, duplicates included. For example, three
        // topics of two questions give 6, so a ticket size of 7 throws here.
        if (topics.SelectMany(t => t.Questions).Count() < _questionsInTicket)
        {
            throw new InvalidOperationException("Amount of questions in ticket should be less or equal than amount of questions in course");
        }

        if (_topics != null)
        {
            // A topic number of 0 or above topics.Count fails on the index. The same number listed
            // twice gives the same key, and ToDictionary throws. Value holds a percent or a fixed
            // count, depending on the distribution type.
            var dist = _topics.ToDictionary(
                k => topics[k.Number - 1].Questions.AsEnumerable(),
                v => new QuestionGroupInfo
                {
                    Value = v.Percent,
                    OwnerName = v.Number.ToString()
                });

            foreach (var item in GenerateTickets(dist))
            {
                yield return item;
            }

            yield break;
        }

        // This queue is built once and not per ticket, so each ticket continues from where the
        // previous one stopped taking topics and questions.
        var queue = new CycledQueue<CycledQueue<Guid>>(topics.Select(t => new CycledQueue<Guid>(t.Questions)).ToList());

        for (var i = 0; i < _ticketsAmount; i++)
        {
            var ticketQuestions = new List<Guid>(_questionsInTicket);
            while (ticketQuestions.Count < _questionsInTicket)
            {
                var theme = queue.Dequeue();
                var question = theme.Dequeue();
                // A repeated id is skipped without being counted, so a ticket ends only when it
                // holds _questionsInTicket distinct ids.
                if (!ticketQuestions.Contains(question))
                {
                    ticketQuestions.Add(question);
                }
            }

            yield return CreateOutput(i + 1, ticketQuestions);
        }
    }

    /// <summary>
    /// Works in two phases. First it fixes how many questions each topic gives per ticket. Then,
    /// for every ticket, it takes those counts from each topic's queue and shuffles the result.
    /// </summary>
    private IEnumerable<TicketDto> GenerateTicketsInternal(IDictionary<IEnumerable<Guid>, QuestionGroupInfo> distribution)
    {
        var rand = new Random();
        var questionCountMustBeInTicketForTheme = new Dictionary<Guid, int>(distribution.Count);
        var moduloForTheme = new List<Tuple<Guid, double>>(distribution.Count);

        var queues = new CycledQueue<CycledQueue<Guid>>(distribution
            .Select(d =>
            {
                var modulo = 0D;
                // The Default type treats the value as a percent of the ticket size and keeps the
                // fractional remainder for later rounding. The other type uses the value as a
                // whole count and truncates any fraction.
                var questionsInThemeCount = _topicDistributionType == TopicDistributionType.Default
                    ? CountQuestions(_questionsInTicket, d.Value.Value, out modulo)
                    : (int)d.Value.Value;

                // A topic with a zero or negative share gets no queue and never appears in
                // tickets.
                if (questionsInThemeCount <= 0)
                {
                    return null;
                }

                // A topic must hold at least as many questions as its share, counting duplicates.
                if (d.Key.Count() < questionsInThemeCount)
                {
                    throw new NotEnoughQuestionsForGroupException(d.Value.OwnerName);
                }

                var theme = new CycledQueue<Guid>(d.Key, 0, true, true);
                // Both tables are keyed by the queue's Id, which later steps use to find the
                // topic's share and remainder.
                questionCountMustBeInTicketForTheme.Add(theme.Id, questionsInThemeCount);
                moduloForTheme.Add(new Tuple<Guid, double>(theme.Id, modulo));
                return theme;
            })
            .Where(q => q != null)
            .ToList());

        // Example: a ticket size of 10 and three topics at 33 percent give 3.3 each, so the shares
        // are 3, 3 and 3, summing to 9 with remainders of about 0.3.
        var questionsTotalCountToBalance = questionCountMustBeInTicketForTheme.Sum(x => x.Value);
        if (_topicDistributionType == TopicDistributionType.Default)
        {
            // Each missing question goes to a different topic, so there can be no more missing
            // questions than topics. In the example, 1 missing question and 3 topics pass.
            if (_questionsInTicket - questionsTotalCountToBalance > queues.Count)
            {
                throw new NotEnoughQuestionsForGroupException();
            }

            // Topics with the largest remainders receive the extra questions first. In the example
            // one topic rises to 4, making 10.
            var queue = new Queue<Guid>(moduloForTheme.OrderByDescending(x => x.Item2).Select(x => x.Item1));

            while (questionsTotalCountToBalance < _questionsInTicket)
            {
                var themeId = queue.Dequeue();
                questionCountMustBeInTicketForTheme[themeId]++;
                questionsTotalCountToBalance++;
            }
        }
        else if (questionsTotalCountToBalance < _questionsInTicket)
        {
            // Fixed counts must add up to at least the ticket size, and a larger sum is allowed.
            throw new NotEnoughQuestionsException(questionsTotalCountToBalance, _questionsInTicket);
        }

        for (var ticketIndex = 0; ticketIndex < _ticketsAmount; ticketIndex++)
        {
            // These counters restart at zero for every ticket and track how many questions each
            // topic has placed in it.
            var questionsCountInTicketForTheme = new Dictionary<Guid, int>(queues.Count);
            foreach (var theme in queues.BaseCollection)
            {
                questionsCountInTicketForTheme.Add(theme.Id, 0);
            }

            var ticketQuestions = new List<Guid>(_questionsInTicket);
            while (ticketQuestions.Count < _questionsInTicket)
            {
                // Each pass takes the next topic and fills its whole share before moving on. A
                // topic already at its share adds nothing.
                var theme = queues.Dequeue();
                var dequeuesSinceNewQuestion = 0;
                while (questionsCountInTicketForTheme[theme.Id] < questionCountMustBeInTicketForTheme[theme.Id])
                {
                    var question = theme.Dequeue();
                    if (!ticketQuestions.Contains(question))
                    {
                        questionsCountInTicketForTheme[theme.Id]++;
                        ticketQuestions.Add(question);
                        dequeuesSinceNewQuestion = 0;
                    }

                    // Counts dequeues since the last new id, so it restarts at 1 right after a new
                    // id.
                    dequeuesSinceNewQuestion++;

                    // If there are more dequeues than the topic holds questions with no new id,
                    // the share cannot be met, and generation stops rather than looping forever.
                    if (dequeuesSinceNewQuestion > theme.BaseCollection.Count())
                    {
                        throw new NotEnoughQuestionsException(ticketQuestions.Count, _questionsInTicket);
                    }
                }
            }

            //mix
            ticketQuestions = ticketQuestions.OrderBy(q => rand.Next()).ToList();

            // If there is more questions in ticket, then we make take the left ones
            if (ticketQuestions.Count > _questionsInTicket)
            {
                // Fixed counts can sum past the ticket size. Because this cut comes after the
                // shuffle, the dropped questions are random.
                ticketQuestions = ticketQuestions.Take(_questionsInTicket).ToList();
            }

            yield return CreateOutput(ticketIndex + 1, ticketQuestions);
        }
    }

    private IEnumerable<TicketDto> GenerateTickets(IDictionary<IEnumerable<Guid>, QuestionGroupInfo> distribution)
    {
        // Counts every id across all groups, duplicates included.
        var totalAmount = distribution.Keys.SelectMany(k => k).Count();
        if (totalAmount < _questionsInTicket)
        {
            throw new NotEnoughQuestionsException(totalAmount, _questionsInTicket);
        }

        // This method is not an iterator, so the check runs as soon as it is called, before any
        // ticket is produced.
        return GenerateTicketsInternal(distribution);
    }

    private static TicketDto CreateOutput(int number, IList<Guid> questions)
    {
        // Each ticket gets a fresh random Id and a 1-based number, and stores the question list it
        // was given.
        return new TicketDto
        {
            Id = Guid.NewGuid(),
            Number = number,
            Questions = questions,
        };
    }

    /// <summary>
    /// Example: a ticket size of 10 at 25 percent gives 2.5, so it returns 2 with a remainder of
    /// 0.5. At 5 percent it gives 0.5, which truncates to 0, so the topic is raised to 1 and its
    /// remainder cleared so that it gets no extra share. A percent of exactly 0 returns 0.
    /// </summary>
    private static int CountQuestions(int ticketSize, double percent, out double modulo)
    {
        modulo = 0;

        if (percent == 0)
        {
            return 0;
        }

        var floatingQuestionCountInTheme = ticketSize * percent / 100.0;
        var questionCountInTheme = (int)floatingQuestionCountInTheme;
        modulo = floatingQuestionCountInTheme - questionCountInTheme;
        if (questionCountInTheme > 0)
        {
            return questionCountInTheme;
        }

        modulo = 0;
        return 1;
    }
}
