/*
 * Serves the course tree as JSON, caching it on disk in one file per profile and mode, with the
 * whole catalogue using its own "full" file. A reader lock guards file streaming and a writer lock
 * guards file creation and deletion, and one lock is shared by every file. The tree model itself
 * is built by a `TreeViewModel` method found by reflection in the static constructor. The Blame
 * methods delete cached files so that the next request builds them again.
 */
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.Caching
{
    public static class CourseTreeCache
    {
        /// <summary>
        /// Cache folder of the executing module, created by the static constructor if it is
        /// missing.
        /// </summary>
        private static string _directory;
        private static IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// One lock for all course tree files: LockedFileStreamResult takes it for reading, and the
        /// writers and deleters here take it for writing.
        /// </summary>
        private static ReaderWriterLockSlim _fileAccessLock;
        private static string _filePattern;
        /// <summary>
        /// Also read by NormativeCache, so touching it there runs this static constructor first; it
        /// stays null if no matching method is found.
        /// </summary>
        internal static MethodInfo TreeViewModelMethod;

        static CourseTreeCache()
        {
            _unitOfWorkFactory = JALNOTIX.Core.PContext.ExecutingModule.Database.UnitOfWorkFactory;
            _fileAccessLock = new ReaderWriterLockSlim();
            _directory = JALNOTIX.Core.PlatformPaths.OfExecutingModule().Cache;
            if (!Directory.Exists(_directory))
                Directory.CreateDirectory(_directory);
            // Doubled braces survive this first Format as `{0}` and `{1}`; for example, folder
            // `C:\cache` gives `C:\cache\courseTree-{0}{1}.json`, which GetPath fills in later.
            _filePattern = string.Format("{0}{1}courseTree-{{0}}{{1}}.json", _directory, Path.DirectorySeparatorChar);

            // Calvanex.UI (068) is built into this assembly.
            var calvanexUi = typeof(CourseTreeCache).Assembly;
            var extentionsType = calvanexUi.GetType("Calvanex.UI.LearningCenter.Helpers.CatalogueExtensions");
            var methods = extentionsType.GetMethods(BindingFlags.Static | BindingFlags.Public);

            // Picks the first public static `TreeViewModel` overload with exactly two parameters,
            // which matches the (courses, flag) call made when building a tree.
            foreach (var m in methods)
            {
                if (m.Name == "TreeViewModel")
                {
                    int len = m.GetParameters().Length;

                    if (len == 2)
                    {
                        TreeViewModelMethod = m;
                        break;
                    }
                }
            }
        }

        private static string GetPath(int? profileId, bool isPrepare)
        {
            // Profile 7 in prepare mode gives `courseTree-7p.json`; no profile in exam mode gives
            // `courseTree-fulle.json`.
            var id = profileId == null ? "full" : profileId.Value.ToString();
            var module = isPrepare ? "p" : "e";

            return string.Format(_filePattern, id, module);
        }

        /// <summary>
        /// Deletes both the prepare and the exam file of one profile; the full tree files are left
        /// alone.
        /// </summary>
        public static void Blame(int profileId)
        {
            _fileAccessLock.EnterWriteLock();
            try
            {
                string path = GetPath(profileId, true);
                if (File.Exists(path))
                    File.Delete(path);

                path = GetPath(profileId, false);
                if (File.Exists(path))
                    File.Delete(path);
            }
            finally
            {
                _fileAccessLock.ExitWriteLock();
            }
        }

        public static void BlameFullTree()
        {
            _fileAccessLock.EnterWriteLock();

            string[] pathes = new[] { GetPath(null, true), GetPath(null, false) };

            try
            {
                foreach (var path in pathes)
                {
                    if (File.Exists(path))
                        File.Delete(path);
                }
            }
            finally
            {
                _fileAccessLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes every course tree file, both the full and the per-profile ones, by matching the
        /// file name prefix.
        /// </summary>
        public static void BlameAll()
        {
            _fileAccessLock.EnterWriteLock();
            try
            {
                var files = Directory.GetFiles(_directory, "courseTree-*.json", SearchOption.TopDirectoryOnly);
                foreach (var f in files)
                    File.Delete(f);
            }
            finally
            {
                _fileAccessLock.ExitWriteLock();
            }
        }

        public static ActionResult GetCourseTree(bool isPrepare)
        {
            return GetCourseTree(isPrepare, "application/json");
        }

        public static ActionResult GetCourseTree(bool isPrepare, string contentType)
        {
            return GetCourseTreeInternal(null, isPrepare, contentType);
        }

        public static ActionResult GetCourseTree(int profileId, bool isPrepare)
        {
            return GetCourseTree(profileId, isPrepare, "application/json");
        }

        public static ActionResult GetCourseTree(int profileId, bool isPrepare, string contentType)
        {
            return GetCourseTreeInternal(profileId, isPrepare, contentType);
        }        

        /// <summary>
        /// On a cache hit it returns the file without touching the database; otherwise it queries
        /// the courses, builds the tree, writes it to disk, and streams the new file.
        /// </summary>
        private static ActionResult GetCourseTreeInternal(int? profileId, bool isPrepare, string contentType)
        {
            string path = GetPath(profileId, isPrepare);
            if (File.Exists(path))
                return new LockedFileStreamResult(path, _fileAccessLock, contentType);

            using (var uow = _unitOfWorkFactory == null ? null : _unitOfWorkFactory.CreateRead())
            {
                IQueryable<LearningCenter.Entities.Course> courses;
                // A null profile, or one of zero or less, selects every course, so it shares the
                // query of the full tree.
                int profile = profileId ?? 0;
                if (profile > 0)
                {
                    // Courses are matched through the MaterialId values of the profile's course
                    // links, not through entity identity.
                    var materialIds = Repository.Of<LearningCenter.Entities.Profile>()
                        .Where(p => p.Id == profile)
                        .SelectMany(p => p.Courses)
                        .Select(pc => pc.MaterialId);
                    courses = Repository.Of<LearningCenter.Entities.Course>()
                        .Where(c => materialIds.Contains(c.MaterialId));
                }
                else
                {
                    courses = Repository.Of<LearningCenter.Entities.Course>();
                }

                // The flag passed is the inverse of isPrepare, so the exam mode passes true.
                var tree = TreeViewModelMethod.Invoke(null, new object[] { courses, !isPrepare });

                _fileAccessLock.EnterWriteLock();
                try
                {
                    // A global ServiceStack setting that leaves type names out of the JSON; every
                    // writer in these caches sets it again before serializing.
                    JsConfig.ExcludeTypeInfo = true;
                    // File.Create overwrites a file that another request may have written in the
                    // meantime.
                    using (var ws = File.Create(path))
                    {
                        JsonSerializer.SerializeToStream(tree, ws);
                    }
                }
                finally
                {
                    _fileAccessLock.ExitWriteLock();
                }
            }

            // The lock is taken only later, when MVC calls WriteFile to send the response.
            return new LockedFileStreamResult(path, _fileAccessLock, contentType);
        }
    }
}
