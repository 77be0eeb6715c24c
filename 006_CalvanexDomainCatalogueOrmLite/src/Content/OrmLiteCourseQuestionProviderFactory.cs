/*
 * Creates OrmLiteCourseQuestionProvider instances for courses, all sharing the one facade
 * repository passed to the constructor.
 */
using System;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class OrmLiteCourseQuestionProviderFactory : ICourseQuestionProviderFactory
    {
        global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        public OrmLiteCourseQuestionProviderFactory(global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
        {
            if (facadeRepository == null) throw new ArgumentNullException("facadeRepository");
            _facadeRepository = facadeRepository;
        }

        /// <summary>
        /// Each call returns a new provider, which loads its facade on its own first use, even for
        /// a course already served by an earlier provider.
        /// </summary>
        public ICourseQuestionProvider Create(Course course)
        {
            if (course == null) throw new ArgumentNullException("course");
            return new OrmLiteCourseQuestionProvider(course, _facadeRepository);
        }
    }
}
