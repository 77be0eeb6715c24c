/*
 * Serves a course's topics by loading the course document through the material repository on every
 * call and wrapping each topic in a LazyTopic. No loaded course is kept, so each GetById, GetAll
 * or GetFirst sees the document as it is stored at that moment. A missing course document raises
 * InvalidOperationException, and a missing topic yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	// ReSharper disable once UnusedMember.Global
	public class OrmLiteTopicProvider : ITopicsProvider
	{
		private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
		private readonly Course _course;

		public OrmLiteTopicProvider(Course course, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
		{
			if (course == null)
				throw new ArgumentNullException("course");
			if (facadeRepository == null)
				throw new ArgumentNullException("coursesRepository");

			_course = course;

			_facadeRepository = facadeRepository;
		}

		private ICourseFacade OpenCourse()
		{
			// Throws with the course code and name in the message when the repository returns
			// null.
			ICourseFacade courseFacade = _facadeRepository.Load(_course.FileName);
			if (courseFacade == null)
				throw new InvalidOperationException(
					string.Format(Messages.CoursePreparationFileDoesNotExist, _course.Code, _course.Name));

			return courseFacade;
		}

		private Topic MapTopic(Calvanex.Courses.CourseTopic topic)
		{
			// Hands the topic's question, document, PDF, SCORM and training collections to
			// LazyTopic and copies the scalar fields.
			return new LazyTopic(topic.Questions, topic.Documents, topic.PdfDocuments, topic.Scorms,topic.Trainings)
					   {
						   UniqueId = topic.Id,
						   Name = topic.Name,
						   Description = topic.Description,
						   TrainingInteractiveModulesCount = topic.TrainingInteractiveModulesCount
					   };
		}

		public Topic GetById(Guid id)
		{
			Calvanex.Courses.CourseTopic topic = OpenCourse().Topics.GetById(id);
			if (topic == null)
				return null;

			return MapTopic(topic);
		}

		public IEnumerable<Topic> GetAll()
		{
			// The course is loaded when GetAll is called, but the mapping is deferred until the
			// result is enumerated.
			return OpenCourse().Topics.Select(t => MapTopic(t));
		}

		public Topic GetFirst()
		{
			Calvanex.Courses.CourseTopic topic = OpenCourse().Topics.FirstOrDefault();
			if (topic == null)
				return null;

			return MapTopic(topic);
		}
	}
}
