/*
 * Builds report rows of question tasks extended with each question's help text from course files.
 * Attempts with their tasks are fetched, and every referenced course file must exist in the course
 * facade repository, otherwise one exception lists all missing courses. The questions of each
 * course are loaded and indexed by id, then each task is projected into an
 * ExtendedAttemptQuestionTask with a 1-based index and its help text. Only "AttemptQuestionTasks"
 * is replaced in the copied model.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Reporting.Orl;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Reporting.Reports
{
    public class ExtendedAttemptQuestionTasksModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel orlModel)
        {
            if (Dependencies.CourseFacadeRepository == null)
                throw new InvalidOperationException("TransformersDependencies.CourseRepository isn't set");

            var copiedModel = new OrlModel();
            foreach (var kv in orlModel.Values)
                copiedModel.Values.Add(kv);

            var connection = new NativeDbConnectionBasedOnSessionManager();
            // Attempts and tasks are fetched from the incoming model, not from the copy.
            var attemptsWithTasks = OrlInterpreter.FetchAttemptWithAttemptQuestionTasks(orlModel, connection, true);
            var courseRepository = Dependencies.CourseFacadeRepository;
            // Distinct compares the anonymous objects by value, so each distinct FileName, Code
            // and Name combination appears once.
            var courses = attemptsWithTasks.AttemptQuestionTasks.Select(e => new
                {
                    e.QuestionMapped.TopicMapped.CourseMapped.FileName,
                    e.QuestionMapped.TopicMapped.CourseMapped.Code,
                    e.QuestionMapped.TopicMapped.CourseMapped.Name
                }).Distinct().ToList();
             
            // Every missing course is collected before throwing, so one error message names all of
            // them, joined by "; ".
            var missingCourses = new List<string>();
            foreach(var course in courses)
            {
                if (!courseRepository.Exists(course.FileName))
                {
                    missingCourses.Add(string.Format(Messages.CourseFileDoesNotExist, course.Code, course.Name));
                }
            }
            if(missingCourses.Count > 0)
                throw new InvalidOperationException(string.Join("; ", missingCourses));

            // When several files hold a question with the same id, the first one loaded wins.
            var questionsSet = courses.Select(e => e.FileName).SelectMany(e => courseRepository.Load(e).Questions)
                .GroupBy(e => e.Id).ToDictionary(e => e.Key, e=> e.First());

            // Index follows the task order, so the third task gets 3.
            var attemptQuestionTasks = attemptsWithTasks.AttemptQuestionTasks.Select((e, i) => new ExtendedAttemptQuestionTask
            {
                Index = i + 1,
                Id = e.Id,
                IsAnswered = e.IsAnswered,
                IsCorrect = e.IsCorrect,
                Order = e.Order,
                AnswerText = e.AnswerText,
                AnswerTimestamp = e.AnswerTimestamp,
                QuestionMapped = e.QuestionMapped,
                AttemptMapped = e.AttemptMapped,
                GivenAnswerNumbersMapped = e.GivenAnswerNumbersMapped,
                Help =  questionsSet.ContainsKey(e.QuestionMapped.UniqueId) ? questionsSet[e.QuestionMapped.UniqueId].Help : string.Empty
            }).ToList();

            copiedModel.Values["AttemptQuestionTasks"] = attemptQuestionTasks;
            return copiedModel;
        }

        /// <summary>
        /// Report row that exposes the task fields plus Index and Help; Question returns
        /// QuestionMapped typed as CachedQuestion.
        /// </summary>
        public class ExtendedAttemptQuestionTask
        {
            public int Id { get; set; }
            public bool IsAnswered { get; set; }
            public bool IsCorrect { get; set; }
            public int Order { get; set; }
            public string AnswerText { get; set; }
            public DateTime? AnswerTimestamp { get; set; }
            public CachedQuestionSchema QuestionMapped { get; set; }
            public CachedQuestion Question { get { return QuestionMapped; } }
            public AttemptSchema AttemptMapped { get; set; }
            public string GivenAnswerNumbersMapped { get; set; }
            private int[] _givenAnswerNumbers;
            /// <summary>
            /// Parsed once from the comma-separated GivenAnswerNumbersMapped and cached, so "1,3"
            /// gives [1, 3], null or empty gives an empty array, and a non-numeric entry throws
            /// FormatException.
            /// </summary>
            public int[] GivenAnswerNumbers
            {
                get
                {
                    if (_givenAnswerNumbers == null)
                    {
                        var fromDb = (GivenAnswerNumbersMapped ?? string.Empty).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                        _givenAnswerNumbers = fromDb.Select(int.Parse).ToArray();
                    }
                    return _givenAnswerNumbers;
                } 
                set
                {
                    string forMaping = null;
                    // A null or empty array is stored as null rather than an empty string.
                    if (value != null && value.Length > 0) forMaping = string.Join(",", value);
                    // The cache is cleared only here, when the joined text differs; setting [1, 3]
                    // over "1,3" keeps the cached array.
                    if (forMaping != GivenAnswerNumbersMapped)
                    {
                        _givenAnswerNumbers = null;
                        GivenAnswerNumbersMapped = forMaping;   
                    }
                }
            }

            public int Index { get; set; }
            public string Help { get; set; }
        }
    }
}
