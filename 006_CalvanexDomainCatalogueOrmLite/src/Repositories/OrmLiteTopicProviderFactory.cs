/*
 * Returns a new topic provider for each course, all sharing the one course repository given at
 * construction; a null course is rejected by the provider's constructor.
 */
using System;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	public class OrmLiteTopicProviderFactory : ITopicsProviderFactory
	{
		private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

		public OrmLiteTopicProviderFactory(global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
		{
			if (facadeRepository == null)
				throw new ArgumentNullException("coursesRepository");

			_facadeRepository = facadeRepository;
		}

		public ITopicsProvider Create(Course course)
		{
			return new OrmLiteTopicProvider(course, _facadeRepository);
		}
	}
}
