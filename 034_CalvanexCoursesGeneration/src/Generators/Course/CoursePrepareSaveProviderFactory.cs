/*
 * Works like CourseSaveProviderFactory, except the course materials come from a
 * CoursePrepareCatalogueAreaFactory.
 */
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.Storage.FileSystem;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public class CoursePrepareSaveProviderFactory : CourseSaveProviderFactory
	{
		public CoursePrepareSaveProviderFactory(bool encrypted)
			: base(encrypted)
		{}

		protected override CourseCatalogueAreaFactory CreateCatalogueAreaFactory(StorageInfo storageInfo)
		{
			return new CoursePrepareCatalogueAreaFactory(storageInfo);
		}
	}
}
