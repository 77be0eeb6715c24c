/*
 * Builds a new exam attempt for an employee. It generates a ticket of questions and loads the LMS
 * exam settings for the node and profile at the same time. The attempt then stores two things: a
 * full JSON dump of the generated questions, and a reduced JSON that keeps only ids, topics,
 * answer types, correctness and the answer text for some answer types. Settings such as
 * navigation, shuffling and time limit are copied onto the attempt. The caller gets back the
 * attempt together with the full question collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using Attempt = Calvanex.Exam.Domain.Entities.Attempt;
using Question = Calvanex.Exam.Domain.ValueObjects.Question;
using Answer = Calvanex.Exam.Domain.ValueObjects.Answer;

namespace Calvanex.Exam.Domain.Implementations
{
    public class AttemptFactory : IAttemptFactory
    {
        private readonly ITicketGenerator _ticketGenerator;
        private readonly IExamSettingsRepository _examSettingsRepository;

        public AttemptFactory(ITicketGenerator ticketGenerator, IExamSettingsRepository examSettingsRepository)
        {
            _ticketGenerator = ticketGenerator;
            _examSettingsRepository = examSettingsRepository;
        }

        public async Task<(Attempt, ICollection<CourseQuestion>)> CreateAttemptAsync(Guid employeeId, int profileId, Guid materialId, string materialFilepath, string materialCode, string materialName, string knowledgeAreaName, string calvanexNodeName, string serviceLink, AttemptType attemptType)
        {
            // Both tasks are started before either is awaited, so ticket generation and the
            // settings lookup run at the same time.
            var ticketTask = _ticketGenerator.GenerateAsync(materialFilepath, serviceLink);
            var examSettingsTask = _examSettingsRepository.GetLmsExamSettingsAsync(calvanexNodeName, profileId);

            await Task.WhenAll(ticketTask, examSettingsTask).ConfigureAwait(false);

            // Reading Result does not block here, because WhenAll has already finished both tasks;
            // if either task fails, the exception comes from the await above.
            var (ticketNumber, maxErrors, questions) = ticketTask.Result;
            var examSettings = examSettingsTask.Result;

            // The full dump is stamped in UTC, while the attempt's CreatedBy below uses local
            // time.
            var ticketQuestionsDump = new TicketQuestionsDump
            {
                CreatedBy = DateTime.UtcNow,
                Questions = JsonConvert.SerializeObject(questions)
            };

            // The reduced form keeps answer text only for Matched and HandWritten questions; for
            // all other types the text is stored as null.
            var minimalisticQuestions = questions.Select(e => new Question
            {
                Id = e.Id,
                Topic = e.Topic,
                AnswerType = e.AnswerType,
                Answers = e.Answers.Select(a => new Answer
                {
                    Id = a.Id,
                    IsCorrect = a.IsCorrect,
                    Text = e.AnswerType == CourseAnswerType.Matched || e.AnswerType == CourseAnswerType.HandWritten
                        ? a.Text
                        : null
                })
                .ToList()
            })
            .ToList();

            var minimalisticQestionsJson = JsonConvert.SerializeObject(minimalisticQuestions);

            // Gets a fresh id each time; QuestionsCount is the number of generated questions.
            var attempt = new Attempt
            {
                Id = Guid.NewGuid(),
                CreatedBy = DateTime.Now,
                MaterialId = materialId,
                MaterialCode = materialCode,
                MaterialName = materialName,
                MaxErrors = maxErrors,
                TicketQuestionsDump = ticketQuestionsDump,
                MaterialFilepath = materialFilepath,
                MinimalisticTicketQuestionsDump = minimalisticQestionsJson,
                EmployeeId = employeeId,
                CalvanexNodeName = calvanexNodeName,
                TicketNumber = ticketNumber,
                NavigationAllowed = examSettings.NavigationAllowed,
                ShuffleAnswers = examSettings.ShuffleAnswers,
                TimeLimitType = examSettings.TimeLimitType,
                TimeLimit = examSettings.TimeLimit,
                AttemptType = attemptType,
                QuestionsCount = questions.Count,
                ResponsibleForExam = examSettings.ResponsibleForExam,
                KnowledgeAreaName = knowledgeAreaName
            };

            return (attempt, questions);
        }
    }
}
