/*
 * Turns a package name or path into an EScormFacade and caches it. Load first normalizes the path.
 * Then, under a lock on the static cache that all instances share, it returns a cached facade or
 * opens the package file.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using JALNOTIX.Core;
using Calvanex.Core;
using Calvanex.Courses.Security;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Scorm {

	public class EScormLoader: IScormLoader {

		static IDictionary<string, IScormFacade> _cache;
		static string _scormsDirectory;
		ICryptoService _cryptoService;

		static EScormLoader() {
			_cache = new Dictionary<string, IScormFacade>();
			_scormsDirectory = Path.Combine(PlatformPaths.Default.Root, "scorms");
		}

		public EScormLoader() : this(null) {}
		public EScormLoader(ICryptoService cryptoService) {
			_cryptoService = cryptoService ?? new CryptoService();
		}

		public IScormFacade Load(string path) {
			// "intro" becomes "<root>/scorms/intro.escorm". A path that already contains a
			// separator keeps its folder and only gains the extension if it lacks it.
			if (path.IndexOf(Path.DirectorySeparatorChar) == -1)
				path = Path.Combine(_scormsDirectory, path);
			if (!path.EndsWith(".escorm"))
				path += ".escorm";
			lock (_cache) {
				IScormFacade result = null;
				if (_cache.TryGetValue(path, out result)) return result;
				// A missing file or a failed load returns null and adds no cache entry, so a later
				// call tries again. The key is the path alone, so the facade built with the first
				// loader's crypto service is the one later callers get.
				if (!File.Exists(path)) return null;
				var reader = new EcpCoursePackageReader(path, _cryptoService);
				try {
					result = new EScormFacade(reader);
				} catch (Exception e) {
					CalvanexApplication.Logger.DebugFormat("Scorm is failed to load: {0};\n{1}", path, e);
					reader.Dispose();
					return null;
				}
				_cache[path] = result;
				return result;
			}
		}
	}
}
