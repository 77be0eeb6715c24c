/*
 * Turns a topic's documents, PDF documents, SCORM references and trainings into ContentLink
 * objects whose URLs start with a course id. Documents and PDFs map directly to
 * "courseId/version/materialId". SCORM and training references are resolved through the course
 * repository: first to the highest-id course with that code whose files exist, then to a
 * higher-version course, and finally to a placeholder link. When excludeBadForeignLinks is set,
 * the last case yields null instead, and GetContents filters those out. The facade repository is
 * the check for whether a course's files are present.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
	public class OrmLiteTopicContentsProvider : ITopicContentsProvider
	{
		private readonly ICourseRepository _courseRepository;
		private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

		public OrmLiteTopicContentsProvider(ICourseRepository courseRepository, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
		{
			if ( courseRepository == null )
			{
				throw new ArgumentNullException(nameof(courseRepository));
			}

			if ( facadeRepository == null )
			{
				throw new ArgumentNullException(nameof(facadeRepository));
			}

			_courseRepository = courseRepository;
			_facadeRepository = facadeRepository;
		}

		/// <summary>
		/// Without seekAll, a non-Base owner resolves only to itself, and only if its file exists.
		/// A Base owner resolves to itself when the name contains its code, and otherwise searches
		/// Base courses only. With seekAll, Base, Builder and CourseCalvanex courses are all
		/// searched.
		/// </summary>
		protected virtual int? GetScormCourseId(Course owner, bool seekAll, string scormName)
		{
			// A blank name returns null, which MapScorm handles as an unresolved reference.
			if ( string.IsNullOrWhiteSpace(scormName) )
			{
				return null;
			}

			var mainScormCoursePath = Path.Combine(CalvanexPaths.Default.Courses, owner.FileName);
			var origins = CourseSource.Base | CourseSource.Builder | CourseSource.CourseCalvanex;

			if (!seekAll )
			{
				if (owner.CourseSource != CourseSource.Base )
				{
					return File.Exists(mainScormCoursePath) ? owner.Id : (int?)null;
				}

				if ( scormName.Contains(owner.Code) && File.Exists(mainScormCoursePath) )
				{
					return owner.Id;
				}
				else
				{
					origins = CourseSource.Base;
				}
			}

			// Among matching courses whose files exist, the highest Id wins, and null is returned
			// when none qualify.
			return _courseRepository
				.GetByCode(scormName, origins)
				.Where(c => _facadeRepository.Exists(c.FileName))
				.OrderByDescending(c => c.Id)
				.Select(c => (int?)c.Id)
				.FirstOrDefault();
		}

		private static ContentLink MapDocument(Course course, TopicDocument reference)
		{
			// Example: course Id 12, Version 3 and document id g give the URL "12/3/g".
			var url = string.Join("/", course.Id, course.Version, reference.UniqueId);

			return new ContentLink(reference.Name, url, reference.HasFiles, isReference: false, materialId: reference.UniqueId);
		}

		private static ContentLink MapPdf(Course c, TopicPdfDocument reference)
		{
			var url = string.Join("/", c.Id, c.Version, reference.UniqueId);

			// PDF links are flagged as SCORM but not as references, and they use the same
			// id/version/material URL shape as documents.
			return new ContentLink(reference.Name, url, isScorm: true, isReference: false, materialId: reference.UniqueId);
		}

		private ContentLink MapScorm(Course course, TopicScorm reference, bool excludeBadForeignLinks, bool isAndroidChrome)
		{
			// Example: "../Pack%20A/index.html" is external-relative; it is stripped to
			// "Pack%20A/index.html", split into ["Pack%20A", "index.html"], and scormName becomes
			// "Pack A".
			var link = reference.Link;
			var externalRelative = link.StartsWith("../");
			if ( externalRelative )
			{
				link = link.Substring(3);
			}

			// RemoveEmptyEntries keeps leading or doubled slashes from producing empty parts, so
			// the first part is always the package name when one exists.
			var linkParts = link.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			var scormName = linkParts.FirstOrDefault();

			// The package name is decoded so it can be compared with course codes in the
			// repository.
			scormName = HttpUtility.UrlDecode(scormName);

			var courseId = GetScormCourseId(course, externalRelative, scormName);

			if ( !courseId.HasValue )
			{
				// У нас никаких версий ни в запущенной плане нет, но там где-то в ней состоит ссылка
				var higherVersionCourse = _courseRepository.GetHigherVersionScormCourseByCode(scormName);

				// У нас нет такой SCORM нигде в плане
				if ( higherVersionCourse == null )
				{
					// Если запрошено игнорировать такие ссылки, возвращаем null
					if ( excludeBadForeignLinks )
					{
						return null;
					}

					// Не удалось найти кузнечика нигде в плане и не запрошено его исключать
					return new ContentLink(reference.Name, scormName, isScorm: true, iSpringIntegration: reference.ISpringIntegration, isResponsive: reference.IsResponsive, materialId: reference.UniqueId, isReference: true, notReqConfirm: reference.NotRequireConfirm);
				}

				// Нашли кузнечика, но в последней версии
				// Тогда мы строим ссылку на нее
				if (isAndroidChrome && link.Contains(".pdf")) //fix Айд таб не открывает пдф файлы в источнике
				{
					// On Android Chrome, PDF paths are joined without encoding, and each
					// occurrence of the package name is replaced by the higher-version course's
					// code.
					link = string.Join("/",
						higherVersionCourse.Id,
						string.Join("/",
							linkParts.Select(p => p.Replace(scormName, higherVersionCourse.Code))));
				}
				else
				{
					// Each part is encoded by its position, and then the package name is replaced
					// by the higher-version course's code.
					link = string.Join("/",
						higherVersionCourse.Id,
						string.Join("/",
							linkParts.Select((p, i) => EncodePartOfLink(p, i, linkParts.Length).Replace(scormName, higherVersionCourse.Code))));
				}

				// Links resolved to a higher version are always flagged as references.
				return new ContentLink(reference.Name, link, isScorm: true, iSpringIntegration: reference.ISpringIntegration, isResponsive: reference.IsResponsive, materialId: reference.UniqueId, isReference: true, notReqConfirm: reference.NotRequireConfirm);
			}

			// When a course was found, the link is rebased onto that course id. It is flagged as a
			// reference only when that id differs from the owner's.
			if (isAndroidChrome && link.Contains(".pdf")) //fix Айд таб не открывает пдф файлы в источнике
			{
				link = string.Join("/",
					courseId,
					string.Join("/", linkParts));
			}
			else
			{
				// Example: course id 45 and parts ["Pack", "a b.html"] give "45/Pack/a+b.html",
				// because only the last part goes through UrlEncode.
				link = string.Join("/",
					courseId,
					string.Join("/",
						linkParts.Select((p, i) => EncodePartOfLink(p, i, linkParts.Length))));
			}

			// Нашли кузнечика
			return new ContentLink(reference.Name, link, isScorm: true, iSpringIntegration: reference.ISpringIntegration, isResponsive: reference.IsResponsive, materialId: reference.UniqueId, isReference: course.Id != courseId, notReqConfirm: reference.NotRequireConfirm);
		}

		/// <summary>
		/// Trainings included in the course point at the owner's own directory. Other trainings are
		/// resolved like SCORM links. In every case the URL is "courseId/code/version" and uses the
		/// owner course's version.
		/// </summary>
		private ContentLink MapTraining(Course course, TopicTraining reference, bool excludeBadForeignLinks)
		{
			string url;
			if ( reference.IsTrainingIncludeIntoCourse )
			{
				var facade = _facadeRepository.Load(course.FileName);
				var trainingPath = "/itrainings/" + reference.Code;
				if ( facade != null && facade.CourseDirectory.HasDirectory(trainingPath) )
				{
					url = string.Join("/", course.Id, reference.Code, course.Version);
					return new ContentLink(course.FileName, url, true, false, false, reference.UniqueId, false, false, reference.MaterialNotRequireConfirm);
				}

				// This exception is not caught here, so one included training without its
				// directory makes the whole GetContents call fail.
				throw new Exception("TrainingsPartition does not exist");
			}

			// Same search rule as seekAll SCORM links: the highest-id course with this code whose
			// files exist.
			var trainingCourse = _courseRepository
				.GetByCode(reference.Code, CourseSource.Base | CourseSource.Builder | CourseSource.CourseCalvanex)
				.Where(c => _facadeRepository.Exists(c.FileName))
				.OrderByDescending(c => c.Id)
				.FirstOrDefault();

			if ( trainingCourse == null )
			{
				var higherVersionTraining = _courseRepository.GetHigherVersionTrainingByCode(reference.Code);

				if ( higherVersionTraining != null )
				{
					trainingCourse = higherVersionTraining;
				}
				else
				{
					if ( excludeBadForeignLinks )
					{
						return null;
					}

					// The placeholder keeps the training code as its URL, with "empty" as its
					// name.
					return new ContentLink("empty", reference.Code, false, false, false, reference.UniqueId, true, false, reference.MaterialNotRequireConfirm);
				}
			}

			url = string.Join("/", trainingCourse.Id, reference.Code, course.Version);

			return new ContentLink(trainingCourse.FileName, url, true, false, false, reference.UniqueId, true, false, reference.MaterialNotRequireConfirm);
		}

		/// <summary>
		/// The last segment gets UrlEncode, which turns spaces into "+" and also escapes characters
		/// such as "?". Earlier segments get UrlPathEncode, which keeps them usable as path
		/// segments.
		/// </summary>
		private static string EncodePartOfLink(string part, int partIndex, int partsCount)
		{
			var isLastPart = partIndex + 1 == partsCount;
			return isLastPart ? HttpUtility.UrlEncode(part) : HttpUtility.UrlPathEncode(part);
		}

		/// <summary>
		/// Documents and PDFs are always mapped. Only SCORM and training mappings can yield null,
		/// and those nulls are removed, so the arrays may be shorter than the topic's lists.
		/// </summary>
		public TopicContents GetContents(Course material, Topic topic, bool excludeBadForeignLinks, bool isAndroidChrome = false)
		{
			if ( material == null )
			{
				throw new ArgumentNullException("material");
			}

			if ( topic == null )
			{
				throw new ArgumentNullException("topic");
			}

			var documents = topic.Documents.Select(d => MapDocument(material, d)).ToArray();

			var scorms = topic.Scorms
				.Select(s => MapScorm(material, s, excludeBadForeignLinks, isAndroidChrome))
				.Where(e =>
			{
				return e != null;
			}).ToArray();

			var pdfDocuments = topic.PdfDocuments.Select(p => MapPdf(material, p)).ToArray();

			var trainings = topic.Trainings
				.Select(t => MapTraining(material, t, excludeBadForeignLinks))
				.Where(t => t != null).ToArray();

			return new TopicContents(documents, scorms, pdfDocuments, trainings, topic.TrainingInteractiveModulesCount);
		}
	}
}
