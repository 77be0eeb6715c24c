/*
 * Chains several repositories into one. Load asks them in the given order and returns the first
 * non-null result. The name lists merge all repositories without duplicates, Exists is true when
 * any repository has the name, and Delete removes the name from each repository that has it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Core {
	public class FallbackMaterialRepository<T> : IMaterialRepository<T> {
		IMaterialRepository<T>[] _repos;

		public FallbackMaterialRepository(params IMaterialRepository<T>[] repos) {
			_repos = repos;
		}

		public T Load(string name) {
			foreach (var repo in _repos) {
				T loaded = repo.Load(name);
				if (loaded != null)
					return loaded;
			}
			return default(T);
		}

		public IEnumerable<string> GetAllNames() {
			return _repos.SelectMany(r => r.GetAllNames()).Distinct();
		}

		public IEnumerable<string> GetInstalledNames() {
			return _repos.SelectMany(r => r.GetInstalledNames()).Distinct();
		}

		public IEnumerable<string> GetUpdateNames() {
			return _repos.SelectMany(r => r.GetUpdateNames()).Distinct();
		}

		public bool CopyFromUpdate(string name, bool overwrite) {
			// Installs from the first repository listing the name among its updates; returns false
			// when none does.
			var repo = _repos.FirstOrDefault(r => r.GetUpdateNames().Contains(name));
			return repo != null && repo.CopyFromUpdate(name, overwrite);
		}

		public bool Exists(string name) {
			return _repos.Any(r => r.Exists(name));
		}

		public void Delete(string name) {
			foreach (var repo in _repos.Where(r => r.Exists(name)))
				repo.Delete(name);
		}
	}
}
