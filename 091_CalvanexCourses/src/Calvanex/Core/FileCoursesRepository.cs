/*
 * Course packages: the base class lists *.ecp files in the folder, and Load goes to the given
 * course loader.
 */
using Calvanex.Courses;

namespace Calvanex.Core {
	public class FileCoursesRepository : FileMaterialRepositoryBase<ICourseFacade> {
		ICourseLoader _loader;

		public FileCoursesRepository(ICourseLoader loader, string folderName, string updateFolderName = null) :
			base(folderName, updateFolderName) {
			_loader = loader;
		}

		public override ICourseFacade Load(string name) {
			return _loader.Load(name);
		}

		protected override string FileFilter {
			get {
				return "*.ecp";
			}
		}
	}
}
