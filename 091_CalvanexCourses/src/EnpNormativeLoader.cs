/*
 * Opens normative packages with the .enp extension and caches loaded facades like the course
 * loader does, but in a separate static map, so a course and a normative never share an entry. It
 * reads packages with EcpCoursePackageReader and the given or a new CryptoService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Core;
using Calvanex.Courses.Caching;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;

namespace Calvanex.Courses
{
	public class EnpNormativeLoader : INormativeLoader
	{
		#region Static fields

		private static IDictionary<string, LoaderCacheEntry> _normativeCache =
				new Dictionary<string, LoaderCacheEntry>();

		#endregion

		#region Instance fields

		private ICryptoService _cryptoService;
		private string _coursesDir;

		#endregion

		#region .ctor

		public EnpNormativeLoader(string directory) : this(null, directory)
		{
		}

		public EnpNormativeLoader(ICryptoService cryptoService, string directory)
		{
			// Passing null for cryptoService, as the one-argument constructor does, falls back to
			// a new CryptoService.
			_cryptoService = cryptoService ?? new CryptoService();
			_coursesDir = directory;
		}

		#endregion


		#region INormativeLoader Members

		public INormativeFacade Load(string path)
		{
			if (path.IndexOf(Path.DirectorySeparatorChar) == -1)
				path = Path.Combine(_coursesDir, path);
			if (!path.EndsWith(".enp"))
				path += ".enp";

			INormativeFacade result = null;

			LoaderCacheEntry cacheKey;
			if (_normativeCache.TryGetValue(path, out cacheKey))
				result = CoursesCache.ObtainObject(cacheKey) as INormativeFacade;

			if (result != null)
				return result;
			
			if (!File.Exists(path))
				return null;

			// Opening and reading normative package
			var packageReader = new EcpCoursePackageReader(path, _cryptoService);

			// Reading normative
			try
			{
				result = new EnpNormativeFacade(packageReader);
			}
			catch (Exception ex)
			{
				CalvanexApplication.Logger.DebugFormat("Normative is failed to load: {0};\n{1}", path, ex);
				packageReader.Dispose();
				return null;
			}

			string hash;
			// The package's "hash" parameter, or null when it is absent, becomes part of the cache
			// entry, so entries with the same id and version but different hashes do not compare
			// equal.
			if (!result.NormativeInfo.Params.TryGetValue("hash", out hash))
				hash = null;

			_normativeCache[path] = new LoaderCacheEntry(result, hash);

			return result;
		}

		#endregion
	}
}
