/*
 * Turns an InfoPath course XML stream into an InfoPathCourseDom. Parse loads the document,
 * requires a title and splits it into code and name, and reads the questionnaire flag; GetTopics
 * then builds a CourseTopic for each topic element, filling its questions, documents, SCORM links
 * and trainings through the Set methods. Rich text passes through the shared QuestionHtmlFilter,
 * whose image src values come from Transformer, so TransformImgSrc must be called before Parse to
 * affect them. Items missing required text are skipped silently.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Html;
using Calvanex.Courses;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Courses.Generation.InfoPath
{
    public class InfoPathCourseDomParser : IInfoPathCourseDomParser
    {
        internal const string V = "urn:v";
        internal const string Xd = "http://schemas.microsoft.com/office/infopath/2003";
        internal const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44"; 
        /// <summary>
        /// Removes every tag except those named img, ignoring case; it decides whether text has
        /// visible content, so "&lt;p&gt;&lt;br/&gt;&lt;/p&gt;" counts as empty but
        /// "&lt;p&gt;&lt;img src="1.jpg"/&gt;&lt;/p&gt;" does not.
        /// </summary>
        private static readonly Regex _clearTagsRegex; 
        private readonly QuestionHtmlFilter _filter;

        private const string EmptyAnswerForQuestionnaireCourse = "[Empty answer for questionnaire course]";

        static InfoPathCourseDomParser()
        {
            _clearTagsRegex = new Regex(@"<(?!img\b).*?>", RegexOptions.IgnoreCase);
        }
        public InfoPathCourseDomParser()
        {
            // The filter receives this same transformer instance, so later TransformImgSrc calls
            // on Transformer change how the filter names image sources.
            Transformer = new QuestionHtmlTransformer();
            _filter = new QuestionHtmlFilter(Transformer);
        }
        protected virtual IList<CourseTopic> GetTopics(XDocument doc, bool isQuestionnaire)
        {
            var topicsEnumerable = doc.Root.Elements(XName.Get("temicursov", My)).Elements(XName.Get("temacursa", My));
            var topicsList = new List<CourseTopic>();
            
            foreach (var t in topicsEnumerable)
            {
                var questions = new List<CourseQuestion>();
                var materials = new List<CourseDocumentReference>();
                var pdfDocuments = new List<CoursePdfDocumentReference>();
                var additions = new List<CourseScormReference>();
                var trainings = new List<CourseTrainingReference>();
                // The lists are handed to the topic before they are filled, because SetQuestions
                // needs the topic as the questions' parent; the Set calls below populate these
                // same list instances.
                var model = new CourseTopic(
                    GetValue(t.Element(XName.Get("tktext", My)), null, true), 
                    GetText(t.Element(XName.Get("tkabout", My)), null, true),
                    questions,
                    materials,
                    pdfDocuments,
                    additions,
                    trainings);
                    
                SetQuestions(t, model, questions, isQuestionnaire);
                SetMaterials(t, materials, pdfDocuments);
                SetAdditions(t, additions);
                SetTrainings(t, trainings);

                // Topics with no name and no content of any kind are dropped.
                if (!string.IsNullOrWhiteSpace(model.Name) || model.Questions.Any() || model.Documents.Any() || model.Scorms.Any() || model.Trainings.Any())
                {
                    topicsList.Add(model);
                }
            }

            return topicsList;
        }

        protected virtual bool AnswerIsCorrect(XElement answer)
        {
            if (answer == null)
            {
                return false;
            }
            // An answer is correct only when its status text matches this marker exactly, with
            // ordinal case-sensitive comparison.
            return answer.Value.Equals("Правильный ответ");
        }

        protected virtual string GetText(XElement element, IDictionary<string, string> images, bool restricted)
        {
            if (element == null)
            {
                return string.Empty;
            }
            // ReadInnerXml returns the child markup rather than just the text, so formatting tags
            // reach the filter.
            var reader = element.CreateReader();
            reader.MoveToContent();
            string text = reader.ReadInnerXml();
            // Namespace prefixes are stripped from tag names, so "<xhtml:p>" and "</xhtml:p>"
            // become "<p>" and "</p>" and can match the filter's allow-lists.
            text = Regex.Replace(text, @"(</?)([^\s/>]+:)?([^\s/>]+.*?/?>)", "$1$3");
            return _filter.FilterTags(text, images, restricted).Trim();
        }

        protected virtual string GetValue(XElement element, IDictionary<string, string> images, bool restricted)
        {
            if (element == null)
            {
                return null;
            }
            
            // Value concatenates all descendant text, so only markup that was escaped in the text
            // reaches the filter as tags; unlike GetText, a missing element gives null rather than
            // an empty string.
            return _filter.FilterTags(element.Value, images, restricted).Trim();
        }

        protected virtual CourseQuestionAnswer[] GetAnswers(XElement question, IDictionary<string, string> images)
        {
            // images must not be null here, because each answer adds its inline images to the
            // question's shared dictionary.
            var answers = question.Elements(XName.Get("answer", My))
                .Select((a, i) =>
                {
                    var imagesBefore = images.Count;
                    // i counts every answer element before filtering, so the kept answers can have
                    // gaps such as 0, 2, 3.
                    var answer = new CourseQuestionAnswer(
                        i,
                        GetText(a.Element(XName.Get("atext", My)), images, true), 
                        AnswerIsCorrect(a.Element(XName.Get("astatus", My))));
                    // Comparing the count before and after detects whether this answer added
                    // images; this relies on ToArray evaluating the lazy query one answer at a
                    // time.
                    return new { Answer = answer, HasImages = images.Count > imagesBefore };
                })
                .Where(x => !string.IsNullOrWhiteSpace(x.Answer.Text) && (!string.IsNullOrWhiteSpace(_clearTagsRegex.Replace(x.Answer.Text, "")) || x.HasImages))
                .Select(x => x.Answer);
            return answers.ToArray();
        }
        private static CourseAnswerType SingleOrMultipleQuestionType(CourseQuestionAnswer[] answers)
        {
            // Zero or one correct answer gives Single; two or more give Multiple.
            return answers.Count(a => a.IsCorrect) <= 1
                ? CourseAnswerType.Single
                : CourseAnswerType.Multiple;
        }
        protected virtual void SetQuestions(XElement topic, CourseTopic model, IList<CourseQuestion> questionsList, bool isQuestionnaire)
        {
            foreach(var question in topic.Elements(XName.Get("questions", My)).Elements(XName.Get("question", My)))
            {
                // One dictionary per question is filled in order by the text, the main image, the
                // answers and the help, so image numbers run on across all of them.
                var images = new Dictionary<string, string>();

                var text = GetText(question.Element(XName.Get("qtext", My)), images, true);
                // Questions whose text has no visible content other than images are skipped.
                if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(_clearTagsRegex.Replace(text, "")))
                {
                    continue;
                }

                var mainImg = "";
                if (question.Element(XName.Get("qmainimg", My)) != null)
                {
                    mainImg = GetText(question.Element(XName.Get("qmainimg", My)), images, true);
                }

                var answers = GetAnswers(question, images);

                // A questionnaire question is kept even when every answer was filtered out, and
                // gets one placeholder answer marked correct; any other question without answers
                // is skipped below.
                if (isQuestionnaire && answers.Length == 0)
                {
                    answers = new[] { 
                        new CourseQuestionAnswer(1, EmptyAnswerForQuestionnaireCourse, true) 
                    };
                }

                if (answers.Length == 0)
                {
                    continue;
                }

                var qType = question.Element(XName.Get("qanswerttype", My));
                CourseAnswerType answerType;

                if (!string.IsNullOrWhiteSpace(qType?.Value))
                {
                    // The explicit type is parsed case-insensitively, and Enum.TryParse also
                    // accepts numeric strings; a blank or unparsable value falls back to counting
                    // correct answers.
                    if (!Enum.TryParse(qType.Value, true, out answerType))
                    {
                        answerType = SingleOrMultipleQuestionType(answers);
                    }
                }
                else
                {
                    answerType = SingleOrMultipleQuestionType(answers);
                }

                // Help text is filtered unrestricted, so it keeps inline formatting and all
                // attributes except event ones.
                var courseQuestion = new CourseQuestion(model, text, GetText(question.Element(XName.Get("qhelp", My)), images, false), mainImg, answerType, answers, images);
                // Tags come from qtags descendants at any depth under the question; values are
                // trimmed and blank ones are dropped.
                courseQuestion.Tags =
                    question.Descendants(XName.Get("qtags", My))
                        .Where(t => !string.IsNullOrWhiteSpace(t.Value))
                        .Select(t => t.Value.Trim()).ToArray();
                questionsList.Add(courseQuestion);
            }
        }

        protected virtual void SetMaterials(XElement topic, IList<CourseDocumentReference> materialsList, IList<CoursePdfDocumentReference> pdfDocuments)
        {
            foreach(var material in topic.Elements(XName.Get("materials", My)).Elements(XName.Get("material", My)))
            {
                var name = GetValue(material.Element(XName.Get("name", My)), null, true);
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }
                var file = GetValue(material.Element(XName.Get("filename", My)), null, true);
                if (string.IsNullOrWhiteSpace(file))
                {
                    continue;
                }

                // The extension is compared case-insensitively, so "guide.PDF" goes to the PDF
                // list; every other file, including one with no extension, becomes a document
                // reference.
                if (string.Equals(Path.GetExtension(file), ".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    pdfDocuments.Add(new CoursePdfDocumentReference(name, file));    
                }
                else 
                {
                    materialsList.Add(new CourseDocumentReference(name, file));
                }
                
            }
        }

        protected virtual void SetAdditions(XElement topic, IList<CourseScormReference> additionsList)
        {
            foreach(var addition in topic.Elements(XName.Get("extensions", My)).Elements(XName.Get("extension", My)))
            {
                var name = GetValue(addition.Element(XName.Get("DisplayName", My)), null, true);
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }
                var link = GetValue(addition.Element(XName.Get("LinkAddress", My)), null, true);
                if (string.IsNullOrWhiteSpace(link))
                {
                    continue;
                }

                var isResponsiveString = GetValue(addition.Element(XName.Get("IsResponsive", My)), null, true);
                var notRequireConfirmString = GetValue(addition.Element(XName.Get("NotRequireConfirm", My)), null, true);
                var isResponsive = false;
                var notRequireConfirm = false;
                // TryParse yields false when the value is missing (null) or is not a boolean.
                Boolean.TryParse(isResponsiveString, out isResponsive);
                Boolean.TryParse(notRequireConfirmString, out notRequireConfirm);
                var model = new CourseScormReference(name, link, isResponsive, notRequireConfirm);
                additionsList.Add(model);                
            }
        }

        protected virtual void SetTrainings(XElement topic, IList<CourseTrainingReference> trainingsList)
        {
            foreach(var training in topic.Elements(XName.Get("coursetrainings", My)).Elements(XName.Get("coursetraining", My)))
            {
                var code = GetValue(training.Element(XName.Get("coursetrainingcode", My)), null, true);
                if (string.IsNullOrWhiteSpace(code))
                {
                    continue;
                }

                var model = new CourseTrainingReference(code);
                trainingsList.Add(model);                
            }
        }

        protected virtual string GetCourseCaption(XDocument doc)
        {
            return GetValue(doc.Root.Element(XName.Get("curs", My)), null, true);
        }

        protected virtual bool GetIsQuestionnaireCaption(XDocument doc)
        {
            var name = "isquestionnaire";
            bool isQuestionnaire = false;
            // A missing element gives null, which TryParse turns into false, so the course is not
            // a questionnaire.
            Boolean.TryParse(GetValue(doc.Root.Element(XName.Get(name, My)), null, true), out isQuestionnaire);
            return isQuestionnaire;
        }

        public QuestionHtmlTransformer Transformer { get; private set; }

        public virtual InfoPathCourseDom Parse(Stream file)
        {
            var doc = XDocument.Load(file);
            
            var fullName = GetCourseCaption(doc);
            var isQuestionnaire = GetIsQuestionnaireCaption(doc);

            var code = String.Empty; 
            string name = null;

            if (!string.IsNullOrWhiteSpace(fullName))
            {
                // Splits at the first ". ": "12. Safety" gives code "12" and name "Safety"; a
                // title that starts with ". " or has no separator keeps the code empty and uses
                // the whole title as the name.
                var separatorIndex = fullName.IndexOf(". ");
                if (separatorIndex > 0)
                {
                    code = fullName.Substring(0, separatorIndex);
                    name = fullName.Substring(separatorIndex + 2);
                }
                else
                {
                    name = fullName;
                }
            }
            else
            {
                // Thrown before any topic is parsed when the caption is missing or blank.
                throw new InvalidDataException("Course has no title");
            }

            var parseTopics = GetTopics(doc, isQuestionnaire);
            var topics = new System.Collections.ObjectModel.ReadOnlyCollection<CourseTopic>(parseTopics);
            
            return new InfoPathCourseDom(code, name, topics, isQuestionnaire);
        }
    }
}
