/*
 * Serves a course's questions as Question objects. The course facade is loaded from the material
 * repository by the course's file name on first use and then reused. Each query maps the facade's
 * CourseQuestion entries through the overridable MapQuestion. List results are numbered from 1 and
 * single lookups get 0.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class OrmLiteCourseQuestionProvider : ICourseQuestionProvider
    {
        Course _course;
        global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        /// <summary>
        /// Lazy caches a failed load too, so after LoadFacade throws, later queries rethrow the
        /// same exception instead of retrying.
        /// </summary>
        Lazy<ICourseFacade> _facade;

        public OrmLiteCourseQuestionProvider(Course course, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
        {
            if (course == null) throw new ArgumentNullException("course");
            if (facadeRepository == null) throw new ArgumentNullException("facadeRepository");

            _course = course;
            _facadeRepository = facadeRepository;

            _facade = new Lazy<ICourseFacade>(LoadFacade);
        }

        ICourseFacade LoadFacade()
        {
            var facade = _facadeRepository.Load(_course.FileName);
            // A null facade becomes InvalidOperationException naming the course id.
            if (facade == null) throw new InvalidOperationException("Faield to load facade of Course#" + _course.Id);
            return facade;
        }

        /// <summary>
        /// Override point for subclasses; number is the 1-based position in the returned sequence,
        /// or 0 for GetById.
        /// </summary>
        protected virtual Question MapQuestion(CourseQuestion question, int number)
        {
            return question.ToQuestion(number);
        }

        public Question GetById(Guid id)
        {
            var q = _facade.Value.Questions.GetById(id);
            return MapQuestion(q, 0);
        }

        public IEnumerable<Question> GetQuestionsByTag(string tag)
        {
            // Tag matching is by substring, so tag "alg" matches a question tagged "algebra".
            // Numbers are positions within the filtered result. The sequence is deferred and maps
            // again on every enumeration.
            return _facade.Value.Questions.
                Where(q => q.Tags != null && q.Tags.Any(s => s.Contains(tag)))
                .Select((q, i) => MapQuestion(q, i + 1));
        }

        public IEnumerable<Question> GetAll()
        {
            return _facade.Value.Questions.Select((q, i) => MapQuestion(q, i + 1));
        }

        public IEnumerable<Question> GetQuestionsByTopic(Guid topicId)
        {
            // Numbering restarts at 1 within the topic's own question list.
            return _facade.Value.Topics.GetById(topicId).Questions.Select((q, i) => MapQuestion(q, i + 1));
        }
    }
}
