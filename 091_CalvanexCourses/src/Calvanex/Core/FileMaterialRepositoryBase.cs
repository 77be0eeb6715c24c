using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Core {
	public abstract class FileMaterialRepositoryBase<T> : IMaterialRepository<T> {
		protected string Folder {
			get;
			private set;
		}

		// Packages waiting to be installed (the platform's update folder); none when null.
		protected string UpdateFolder {
			get;
			private set;
		}

		protected FileMaterialRepositoryBase(string folder, string updateFolder = null) {
			Folder = folder;
			UpdateFolder = updateFolder;
		}

		public virtual IEnumerable<string> GetAllNames() {
			if (!Directory.Exists(Folder))
				return Enumerable.Empty<string>();

			return Directory.GetFiles(Folder, FileFilter, SearchOption.TopDirectoryOnly);
		}

		public abstract T Load(string name);

		public virtual IEnumerable<string> GetInstalledNames() {
			return GetAllNames();
		}

		public virtual IEnumerable<string> GetUpdateNames() {
			if (UpdateFolder == null || !Directory.Exists(UpdateFolder))
				return Enumerable.Empty<string>();

			return Directory.GetFiles(UpdateFolder, FileFilter, SearchOption.TopDirectoryOnly);
		}

		// Installs an update package into Folder under its file name; false when one of that name is
		// there and overwrite is off.
		public virtual bool CopyFromUpdate(string name, bool overwrite) {
			var target = Path.Combine(Folder, Path.GetFileName(name));
			if (!overwrite && File.Exists(target))
				return false;

			Directory.CreateDirectory(Folder);
			File.Copy(Path.Combine(UpdateFolder ?? Folder, name), target, overwrite);
			return true;
		}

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
