using Calvanex.Courses;

namespace Calvanex.Core {
	/// <summary>
	/// The training packages (.etp) of a folder, loaded by a training loader (as
	/// FileCoursesRepository does for course packages).
	/// </summary>
	public class FileTrainingsRepository : FileMaterialRepositoryBase<ITrainingFacade> {
		ITrainingLoader _loader;

		public FileTrainingsRepository(ITrainingLoader loader, string folderName, string updateFolderName = null) :
			base(folderName, updateFolderName) {
			_loader = loader;
		}

		public override ITrainingFacade Load(string name) {
			return _loader.Load(name);
		}

		protected override string FileFilter {
			get {
				return "*.etp";
			}
		}
	}
}
