using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Core {
	public abstract class FileMaterialRepositoryBase<T> : IMaterialRepository<T> {
		protected string Folder {
			get;
			private set;
		}

		protected FileMaterialRepositoryBase(string folder) {
			Folder = folder;
		}

		public virtual IEnumerable<string> GetAllNames() {
			if (!Directory.Exists(Folder))
				return Enumerable.Empty<string>();

			return Directory.GetFiles(Folder, FileFilter, SearchOption.TopDirectoryOnly);
		}

		public abstract T Load(string name);

		// A bare file name is taken in Folder; a full path stands as it is.
		public virtual bool Exists(string name) {
			return File.Exists(Path.Combine(Folder, name));
		}

		public virtual void Delete(string name) {
			File.Delete(Path.Combine(Folder, name));
		}

		protected abstract string FileFilter {
			get;
		}
	}
}
