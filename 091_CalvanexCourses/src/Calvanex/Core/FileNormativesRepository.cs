/*
 * Normative packages: the base class lists *.enp files in the folder, and Load goes to the given
 * normative loader.
 */
using Calvanex.Courses;

namespace Calvanex.Core {
	public class FileNormativesRepository : FileMaterialRepositoryBase<INormativeFacade> {
		INormativeLoader _loader;

		public FileNormativesRepository(INormativeLoader loader, string folderName, string updateFolderName = null) :
			base(folderName, updateFolderName) {
			_loader = loader;
		}

		public override INormativeFacade Load(string name) {
			return _loader.Load(name);
		}

		protected override string FileFilter {
			get {
				return "*.enp";
			}
		}
	}
}
