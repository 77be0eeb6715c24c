/*
 * Builds the course-documents report model from course ids passed as strings in the "Materials"
 * value. It loads the courses through the static Dependencies repositories and drops training
 * courses. It then checks that each remaining course file exists. Each course is exposed as a
 * MetaCourse with question counts, ticket parameters, and name-sorted topics and documents.
 * Dependencies.CourseRepository must be set before Transform is called.
 */
namespace Calvanex.Reporting.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Reporting.Orl;

    public class CourseDocumentsModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel model)
        {
            if (Dependencies.CourseRepository == null)
                throw new InvalidOperationException("TransformersDependencies.CourseRepository isn't set");

            var orlModel = new OrlModel();

            int[] targetCoursesList = null;
            object val;
            if (model.Values.TryGetValue("Materials", out val))
            {
                // The value must be a string array. Blank entries are skipped and the rest are
                // parsed, so {"3", "", "7"} gives [3, 7]. A non-numeric entry makes Int32.Parse
                // throw.
                var strs = (string[])val;
                targetCoursesList = strs.Where(a => !String.IsNullOrWhiteSpace(a)).Select(a => Int32.Parse(a)).ToArray();
            }

            // A missing key or an all-blank list yields an empty Courses sequence without touching
            // the repository.
            if (targetCoursesList == null || targetCoursesList.Length == 0)
            {
                orlModel.Values["Courses"] = Enumerable.Empty<MetaCourse>();
                return orlModel;
            }

            var courses = Dependencies.CourseRepository.GetMany(targetCoursesList).Where(e => !e.IsTraining).ToList();

            var notFound = new List<string>();
            // Every missing file is collected first, so one exception names all the affected
            // courses, joined by "; ".
            foreach (var course in courses)
            {
                if (!Dependencies.CourseFacadeRepository.Exists(course.FileName))
                {
                    notFound.Add(string.Format(Calvanex.Domain.Catalogue.I18N.Messages.CourseFileDoesNotExist, course.Code, course.Name));
                }
            }
            if (notFound.Count > 0)
                throw new InvalidOperationException(string.Join("; ", notFound));

            // Select and OrderBy are deferred. Facades are loaded only when the consumer
            // enumerates Courses, and again on each enumeration. Sorting is by FullName, which is
            // whatever the course's ToString returns.
            orlModel.Values["Courses"] = courses.Select(c => {
                var facade = Dependencies.CourseFacadeRepository.Load(c.FileName);
                string questionsInTicket;
                // A missing QuestionsInTicket or MaxErrors parameter defaults to "0". A present
                // value that is not an integer makes Int32.Parse throw during enumeration.
                if(!facade.TicketsInfo.Params.TryGetValue("QuestionsInTicket", out questionsInTicket)) questionsInTicket = "0";
                string maxErrors;
                if(!facade.TicketsInfo.Params.TryGetValue("MaxErrors", out maxErrors)) maxErrors = "0";
                return new MetaCourse
                {
                    FullName = Convert.ToString(c),
                    QuestionsCount = facade.Questions.Count,
                    QuestionsInTicket = Int32.Parse(questionsInTicket),
                    MaxErrors = Int32.Parse(maxErrors),
                    Topics = facade.Topics.OrderBy(t => t.Name).Select(t => new MetaTopic { Name = t.Name, Documents = t.Documents.OrderBy(d => d.Name).Select(d => new MetaDocument { Name = d.Name }) })
                };
            }).OrderBy(c => c.FullName);

            return orlModel;
        }

        /// <summary>
        /// One flattened course entry for the report, with its topics and their documents nested
        /// beneath it.
        /// </summary>
        public class MetaCourse
        {
            public string FullName { get; set; }

            public int QuestionsCount { get; set; }

            public int QuestionsInTicket { get; set; }

            public int MaxErrors { get; set; }

            public IEnumerable<MetaTopic> Topics { get; set; }
        }

        public class MetaTopic
        {
            public string Name { get; set; }

            public IEnumerable<MetaDocument> Documents { get; set; }
        }

        public class MetaDocument
        {
            public string Name { get; set; }
        }
    }
}
