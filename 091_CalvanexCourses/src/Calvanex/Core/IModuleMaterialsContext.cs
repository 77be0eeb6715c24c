/*
 * Gives a module its course, normative and training repositories and its course service; the
 * catalogue loader is marked obsolete.
 */
using Calvanex.Courses;

namespace Calvanex.Core {
	public interface IModuleMaterialsContext {
		IMaterialRepository<ICourseFacade> CourseRepository {
			get;
		}

		IMaterialRepository<INormativeFacade> NormativeRepository {
			get;
		}

		IMaterialRepository<ITrainingFacade> TrainingRepository {
			get;
		}

		ICourseService GetCourseService();

		[System.Obsolete]
		ICatalogueLoader GetCatalogueLoader();
	}
}
