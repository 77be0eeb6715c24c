/*
 * Builds an exam ticket for a course. It loads the cached course, picks a random ticket package
 * and deserializes that ticket's questions, then rewrites their image links against the service
 * link and hands the images to the repository. Built tickets go into a static cache shared by
 * every instance, and each insertion is followed by a trim back to the 500 newest entries.
 * GenerateAsync retries the whole pick-and-build up to five times and then throws the last
 * failure. Cache hits return the same question objects in a new list, reshuffled unless the course
 * is a questionnaire.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Package;

namespace Calvanex.Exam.Domain.Implementations
{
    /// <summary>
    /// Picks a random ticket from a course, builds its questions and keeps built tickets in a
    /// static cache keyed by ticket package file name and service link, shared by all instances.
    /// </summary>
    public class TicketGenerator : ITicketGenerator
    {
        private readonly ICachedCourseProvider _cachedCourseProvider;
        /// <summary>
        /// Hashes decoded image bytes for the data-hash attribute written into Matched answers.
        /// </summary>
        private readonly MD5 _md5 = MD5.Create();
        /// <summary>
        /// Matches src="[link]/QuestionImages/{guid}/{digits}/{filename}" and captures the GUID
        /// (optionally braced or dashed), the version digits and the file name, which must end
        /// right before the closing quote.
        /// </summary>
        private readonly Regex _questionImageRegExp = new(@"(?<tagname>src)\s*=\s*""(?<link>(?<="")[\w\d.\-\/:]*)?\/QuestionImages\/(?<questionId>[({]?[a-fA-F0-9]{8}[-]?(?:[a-fA-F0-9]{4}[-]?){3}[a-fA-F0-9]{12}[})]?)\/(?<version>\d+)\/(?<filename>[\w\d.-]*(?=""))""", RegexOptions.Compiled);

        private readonly IQuestionImagesRepository _questionImagesRepository;
        private readonly IFileExtensionContentTypeProvider _fileExtensionContentTypeProvider;
        /// <summary>
        /// Capacity 600 leaves 100 slots of headroom above the trim limit, because entries are
        /// added before the trim runs.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CachedTicket> _ticketCache = new(concurrencyLevel: 4 * Environment.ProcessorCount, capacity: MaxTicketsInCache + 100);
        private const int MaxTicketsInCache = 500;

        public TicketGenerator(ICachedCourseProvider cachedCourseProvider, IQuestionImagesRepository questionImagesRepository,
            IFileExtensionContentTypeProvider fileExtensionContentTypeProvider)
        {
            _cachedCourseProvider = cachedCourseProvider;
            _questionImagesRepository = questionImagesRepository;
            _fileExtensionContentTypeProvider = fileExtensionContentTypeProvider;
        }

        public async Task<(int number, int maxErrorsCount, ICollection<CourseQuestion> questions)> GenerateAsync(string courseFileName, string serviceLink)
        {
            var cachedCourse = await _cachedCourseProvider.GetAsync(courseFileName).ConfigureAwait(false);

            // One Random serves every attempt, so each retry draws a fresh ticket and can get past
            // a bad package.
            var rand = new Random();

            const int attempts = 5;
            Exception ex = null;
            for (var i = 0; i < attempts; i++)
            {
                try
                {
                    return await GetTicketAsync(cachedCourse, rand, serviceLink).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }

            throw ex;
        }

        private async Task<(int number, int maxError, ICollection<CourseQuestion> questions)> GetTicketAsync(CachedCourse cachedCourse, Random rand, string serviceLink)
        {
            // Sorting by random keys and taking the first gives a random ticket; an empty ticket
            // list throws here, which counts as a failed attempt.
            PackageFile ticketPakage = cachedCourse.Tickets.OrderBy(t => rand.Next()).First();

            bool isQuestionnaire = cachedCourse.IsQuestionnaire == true;

            // Built questions carry links to the service link, so it is part of the cache key.
            string cacheKey = ticketPakage.Name + "\0" + serviceLink;

            // On a hit nothing is rebuilt, and MaxErrors still comes from the current course.
            if (_ticketCache.TryGetValue(cacheKey, out var cachedTicket))
            {
                IEnumerable<CourseQuestion> cachedQuestions = isQuestionnaire ? cachedTicket.Questions : cachedTicket.Questions.OrderBy(q => rand.Next());
                return (cachedTicket.TicketNumber, cachedCourse.MaxErrors, cachedQuestions.ToList());
            }

            var ticket = await ticketPakage.AsObjectAsync<Ticket>().ConfigureAwait(false);

            // Question files are named by GUID; a name that is not a GUID makes Guid.Parse throw.
            // The filter is lazy and runs when Task.WhenAll enumerates it.
            IEnumerable<PackageFile> packageFiles = isQuestionnaire
                ? cachedCourse.Questions.Where(e => ticket.Questions.Contains(Guid.Parse(e.Name)))
                : cachedCourse.Questions.Where(e => ticket.Questions.Contains(Guid.Parse(e.Name))).OrderBy(q => rand.Next());

            var ticketQuestions = await Task.WhenAll(packageFiles.Select(async q =>
            {
                var question = await q.AsObjectAsync<CourseQuestion>();
                // Stamps the course version, which SaveImagesAsync later copies into each image
                // record.
                question.Version = cachedCourse.Version;
                foreach (var ans in question.Answers)
                {
                    // Shifts each answer id up by one (0 becomes 1); this runs once per built
                    // question, never on cache hits.
                    ans.Id++;
                }

                return question;
            })).ConfigureAwait(false);

            // Must finish before caching so cached questions already carry rewritten links and no
            // image data.
            await SaveImagesAsync(ticketQuestions, serviceLink).ConfigureAwait(false);

            // If a concurrent call already stored this key, the add is skipped and this caller
            // still returns its own freshly built array.
            _ = _ticketCache.TryAdd(cacheKey, new CachedTicket
            {
                Timestamp = DateTime.UtcNow,
                TicketNumber = ticket.Number,
                Questions = ticketQuestions
            });

            EnsureThatCacheLimitIsNotExceeded();

            return (ticket.Number, maxError: cachedCourse.MaxErrors, questions: ticketQuestions);
        }

        private Task SaveImagesAsync(CourseQuestion[] ticketQuestions, string serviceLink)
        {
            var img = new List<QuestionImage>();
            // Plain concatenation: with serviceLink "svc/", "/QuestionImages/a.png" becomes
            // "svc/QuestionImages/a.png".
            string linkQuestionImages = serviceLink + "QuestionImages/";
            foreach (var tq in ticketQuestions)
            {
                tq.Text = tq.Text.Replace("/QuestionImages/", linkQuestionImages);
                tq.Help = tq.Help.Replace("/QuestionImages/", linkQuestionImages);
                if (!string.IsNullOrEmpty(tq.QuestionMainImg))
                {
                    tq.QuestionMainImg = tq.QuestionMainImg.Replace("/QuestionImages/", linkQuestionImages);
                }
                foreach (var q in tq.Answers)
                {
                    if (tq.AnswerType == CourseAnswerType.Matched)
                    {
                        // Only matches whose filename is a key in Images are rewritten, into a
                        // data-hash attribute plus a rebuilt src; other matches are left
                        // unchanged.
                        q.Text = _questionImageRegExp.Replace(q.Text, e =>
                        {
                            var name = e.Groups["filename"].Value;
                            if (!tq.Images.ContainsKey(name))
                            {
                                return e.Value;
                            }

                            var value = tq.Images[name];
                            var questionId = e.Groups["questionId"].Value;
                            var version = e.Groups["version"].Value;
                            // Image values are base64 text; invalid base64 throws here and fails
                            // the attempt.
                            var hash = Convert.ToBase64String(_md5.ComputeHash(Convert.FromBase64String(value)));
                            return $"data-hash=\"{hash}\" src=\"{linkQuestionImages}{questionId}/{version}/{name}\"";
                        });
                    }
                    else
                    {
                        q.Text = q.Text.Replace("/QuestionImages/", linkQuestionImages);
                    }
                }

                // One record per image entry: the name keeps only the file-name part of the key,
                // and the MIME type comes from the key's extension.
                img.AddRange(tq.Images.Select(i =>
                    new QuestionImage
                    {
                        QuestionId = tq.Id,
                        Name = Path.GetFileName(i.Key),
                        Version = tq.Version,
                        Data = i.Value,
                        Mime = _fileExtensionContentTypeProvider.Get(i.Key)
                    }));

                // Drops the image data so cached questions do not hold it.
                tq.Images = null;
            }

            // Keeps the first record for each (question, version, name) triple.
            img = img.GroupBy(e => (e.QuestionId, e.Version, e.Name)).Select(e => e.First()).ToList();

            return _questionImagesRepository.SaveQuestionImagesifNeededAsync(img);
        }

        private void EnsureThatCacheLimitIsNotExceeded()
        {
            // Removes the oldest entries by timestamp so at most 500 remain, for example removing
            // the 3 oldest of 503. Any exception is swallowed, so trimming never fails ticket
            // generation.
            try
            {
                // A snapshot of keys and timestamps lets the sort run on stable data while other
                // calls keep changing the dictionary.
                var items = new Collection<(string, DateTime)>();
                foreach (var i in _ticketCache)
                {
                    items.Add((i.Key, i.Value.Timestamp));
                }

                var keysByTimestampAscending = items.OrderBy(e => e.Item2).Select(e => e.Item1).ToList();
                var numberOfItemsToDelete = keysByTimestampAscending.Count - MaxTicketsInCache;
                if (numberOfItemsToDelete > 0)
                {
                    foreach (var t in keysByTimestampAscending.Take(numberOfItemsToDelete))
                    {
                        _ = _ticketCache.TryRemove(t, out _);
                    }
                }
            }
            catch 
            { }
        }
    }
}
