/*
 * Parses a course XML document whose elements are in the My namespace into an XmlCourseDom. Parse
 * splits the caption into a code and a name, then GetTopics walks each topic and fills its
 * questions, materials and extensions through the Set methods. All text passes through one
 * QuestionHtmlFilter built on Transformer. Topics, questions, answers, materials and extensions
 * whose key text is blank are skipped. Each step is virtual, so a subclass can replace a single
 * part.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml {

	public class XmlCourseDomParser: IXmlCourseDomParser {

		/// <summary>
		/// QuestionHtmlFilter uses V and Xd to find the img attributes it strips.
		/// </summary>
		internal const string V = "urn:v";
		internal const string Xd = "http://schemas.microsoft.com/office/infopath/2003";
		internal const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44";

		QuestionHtmlFilter _filter;

#region Lifecycle

		public XmlCourseDomParser() {
			Transformer = new QuestionHtmlTransformer();
			_filter = new QuestionHtmlFilter(Transformer);
		}
#endregion

#region Обработка темы
		protected virtual IList<CourseTopic> GetTopics(XDocument doc) {
			var topics = doc.Root.Elements(XName.Get("temicursov", My)).Elements(XName.Get("temacursa", My));

			var topicsList = new List<CourseTopic>();
			foreach (var topic in topics) {
				var questionsList = new List<CourseQuestion>();
				var materialsList = new List<CourseDocumentReference>();
				var additionsList = new List<CourseScormReference>();
				// The empty lists are passed to the constructor and filled afterwards by the Set
				// methods below.
				var model = new CourseTopic(
					GetValue(topic.Element(XName.Get("tktext", My)), null, true),
					GetText(topic.Element(XName.Get("tkabout", My)), null, true),
					questionsList,
					materialsList,
					additionsList);

				SetQuestions(topic, model, questionsList);
				SetMaterials(topic, materialsList);
				SetAdditions(topic, additionsList);

				// A topic is dropped only when its name is blank and it has no questions,
				// documents or extensions.
				if (string.IsNullOrWhiteSpace(model.Name) && !model.Questions.Any() && !model.Documents.Any() && !model.Scorms.Any())
					continue;
				topicsList.Add(model);
			}
			return topicsList;
		}
#endregion

#region Работа с ответами
		protected virtual bool AnswerIsCorrect(XElement answer) {
			if (answer == null) return false;
			// Only the exact text "Правильный ответ" marks an answer as correct; a missing status
			// element counts as wrong.
			return answer.Value.Equals("Правильный ответ");
		}
#endregion

#region Вспомогательные методы
		/// <summary>
		/// A missing element gives an empty text. Inner XML is read so the filter can keep
		/// allowed markup, whereas GetValue sees plain text only.
		/// </summary>
		protected virtual string GetText(XElement element, IDictionary<string, string> images, bool restricted) {
			if (element == null) return string.Empty;
			var reader = element.CreateReader();
			reader.MoveToContent();
			return _filter.FilterTags(reader.ReadInnerXml(), images, restricted).Trim();
		}

		protected virtual string GetValue(XElement element, IDictionary<string, string> images, bool restricted) {
			if (element == null) return null;
			// Value joins the element's text with entities decoded, so encoded markup such as
			// "&lt;b&gt;" reaches the filter as a tag. A missing element gives null here, unlike
			// GetText.
			return _filter.FilterTags(element.Value, images, restricted).Trim();
		}

		protected virtual CourseQuestionAnswer[] GetAnswers(XElement question, IDictionary<string, string> images) {
			return question.Elements(XName.Get("answer", My))
				.Select((a, i) => new CourseQuestionAnswer(i, GetText(a.Element(XName.Get("atext", My)), images, true), 
					AnswerIsCorrect(a.Element(XName.Get("astatus", My))))).Where(a => !string.IsNullOrWhiteSpace(a.Text)).ToArray();
		}

		protected virtual void SetQuestions(XElement topic, CourseTopic model, IList<CourseQuestion> questionsList) {
			var elements = topic.Elements(XName.Get("questions", My)).Elements(XName.Get("question", My));
			foreach (var q in elements) {
				var qimages = new Dictionary<string, string>();
				// One dictionary per question collects images from its text, answers and help, so
				// names run 1.jpg, 2.jpg and so on across all three.
				var questionText = GetText(q.Element(XName.Get("qtext", My)), qimages, true);
				if (string.IsNullOrWhiteSpace(questionText))
					continue;
				var cqType = CourseAnswerType.Single;
				var cqAnswers = GetAnswers(q, qimages);
				// More than one correct answer makes the question Multiple; zero or one correct
				// answers leave it Single.
				if (cqAnswers.Count(a => a.IsCorrect) > 1)
					cqType = CourseAnswerType.Multiple;
				// The help text is filtered unrestricted, so it keeps b, i, u and strong as well
				// as tag attributes.
				var cq = new CourseQuestion(model, questionText, GetText(q.Element(XName.Get("qhelp", My)), qimages, false), cqType, cqAnswers, qimages);
				questionsList.Add(cq);
			}
		}

		protected virtual void SetMaterials(XElement topic, IList<CourseDocumentReference> materialsList) {
			var elements = topic.Elements(XName.Get("materials", My)).Elements(XName.Get("material", My));
			foreach (var m in elements) {
				var displayName = GetValue(m.Element(XName.Get("name", My)), null, true);
				// An entry needs both a non-blank display name and a non-blank link; the same rule
				// holds for extensions below.
				if (string.IsNullOrWhiteSpace(displayName))
					continue;
				var linkAddress = GetValue(m.Element(XName.Get("filename", My)), null, true);
				if (string.IsNullOrWhiteSpace(linkAddress))
					continue;
				var mm = new CourseDocumentReference(displayName, linkAddress);
				materialsList.Add(mm);
			}
		}

		protected virtual void SetAdditions(XElement topic, IList<CourseScormReference> additionsList) {
			var elements = topic.Elements(XName.Get("extensions", My)).Elements(XName.Get("extension", My));
			foreach (var m in elements) {
				var displayName = GetValue(m.Element(XName.Get("DisplayName", My)), null, true);
				if (string.IsNullOrWhiteSpace(displayName))
					continue;
				var linkAddress = GetValue(m.Element(XName.Get("LinkAddress", My)), null, true);
				if (string.IsNullOrWhiteSpace(linkAddress))
					continue;
				var mm = new CourseScormReference(displayName, linkAddress);
				additionsList.Add(mm);
			}
		}

		protected virtual string GetCourseCaption(XDocument doc) {
			return GetValue(doc.Root.Element(XName.Get("curs", My)), null, true);
		}
#endregion

		public QuestionHtmlTransformer Transformer { get; private set; }

		public virtual XmlCourseDom Parse(Stream file) {
			var source = XDocument.Load(file);

			var caption = GetCourseCaption(source);

			string courseCode = string.Empty;
			string courseName = null;
			if (!string.IsNullOrWhiteSpace(caption)) {
				// The caption is split at the first ". ", so "12.3. Safety rules" gives code
				// "12.3" and name "Safety rules". When there is no such separator, or it sits at
				// the start, the whole caption becomes the name and the code stays empty.
				int space = caption.IndexOf(". ");
				if (space > 0) {
					courseCode = caption.Substring(0, space);
					courseName = caption.Substring(space + 2);
				} else {
					courseName = caption;
				}
			} else {
				// A blank or missing caption element stops parsing.
				throw new InvalidDataException("Course has no title");
			}

			var topics = new ReadOnlyCollection<CourseTopic>(GetTopics(source));
			return new XmlCourseDom(courseCode, courseName, topics);
		}
	}
}
