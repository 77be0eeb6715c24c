/*
 * Loads course packages by path and reuses a loaded facade while the shared course cache still
 * returns it. The path-to-entry map is static, so every loader instance shares it.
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
	public class EcpCourseLoader : ICourseLoader
	{
		#region Static fields

		private static IDictionary<string, LoaderCacheEntry> _courseCache =
				new Dictionary<string, LoaderCacheEntry>();

		#endregion

		#region Instance fields

		private ICryptoService _cryptoService;
		private string _coursesDir;

		#endregion

		#region .ctor

		public EcpCourseLoader(string directory) : this(null, directory)
		{
		}

		public EcpCourseLoader(ICryptoService cryptoService, string directory)
		{
			_cryptoService = cryptoService ?? new CryptoService();
			_coursesDir = directory;
		}

		#endregion


		#region ICourseLoader Members

		public ICourseFacade Load(string path)
		{
			// A bare name is resolved in the courses directory and given the extension: "intro"
			// becomes Path.Combine(dir, "intro") + ".ecp". A path containing a directory separator
			// is kept as it is.
			if (path.IndexOf(Path.DirectorySeparatorChar) == -1)
				path = Path.Combine(_coursesDir, path);
			if (!path.EndsWith(".ecp"))
				path += ".ecp";

			ICourseFacade result = null;

			LoaderCacheEntry cacheKey;
			if (_courseCache.TryGetValue(path, out cacheKey))
				result = CoursesCache.ObtainObject(cacheKey) as ICourseFacade;

			// Null here covers both a missing map entry and an entry whose object CoursesCache no
			// longer returns; either way the package is read again.
			if (result != null)
				return result;

			if (!File.Exists(path))
				return null;

			// Opening and reading course package
			var packageReader = new EcpCoursePackageReader(path, _cryptoService);

			// Reading course
			try
			{
				result = new EcpCourseFacade(packageReader);
			}
			catch (Exception ex)
			{
				// A failed read is logged and reported as null rather than thrown, and the reader
				// is disposed since no facade took it.
				CalvanexApplication.Logger.DebugFormat("Course is failed to load: {0};\n{1}", path, ex);
				packageReader.Dispose();
				return null;
			}

			string hash;
			if (!result.CourseInfo.Params.TryGetValue("hash", out hash))
				hash = null;

			_courseCache[path] = new LoaderCacheEntry(result, hash);

			return result;
		}

		#endregion
	}
}
