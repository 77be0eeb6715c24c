/*
 * Names, loads, deletes and installs one kind of material package, covering both installed
 * packages and those waiting for update.
 */
using System.Collections.Generic;

namespace Calvanex.Core {
	public interface IMaterialRepository<T> {
		T Load(string name);
		IEnumerable<string> GetAllNames();
		bool Exists(string name);
		void Delete(string name);
		IEnumerable<string> GetInstalledNames();
		IEnumerable<string> GetUpdateNames();
		bool CopyFromUpdate(string name, bool overwrite);
	}
}
