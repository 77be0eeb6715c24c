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

		protected abstract string FileFilter {
			get;
		}
	}
}
