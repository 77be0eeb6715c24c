/*
 * Caches normative data as JSON files, keeping the tree of active normatives in one file and each
 * normative in its own file, together with an in-memory map from id to a stub that holds its
 * counts. Both the files and the map are guarded by one shared ReaderWriterLockSlim. GetNormative
 * returns a stub whose RenderItems streams the file under a read lock, and the Blame methods
 * delete files so that they are rebuilt on the next request.
 */
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;

namespace Calvanex.Domain.LearningCenter.Caching
{
    public static class NormativeCache
    {
        private static IUnitOfWorkFactory _unitOfWorkFactory;
        private static ReaderWriterLockSlim _fileAccessLock;
        private static string _filePattern;
        /// <summary>
        /// Single file for the tree of all active normatives, emptied by BlameTree.
        /// </summary>
        private static string _treeFile;
        /// <summary>
        /// Maps a normative id to its cached stub; it is read and written only under
        /// _fileAccessLock, and an entry counts as cached only while its file also exists.
        /// </summary>
        private static IDictionary<int, NormativeStub> _entries;

        static NormativeCache()
        {
            _unitOfWorkFactory = JALNOTIX.Core.PContext.ExecutingModule.Database.UnitOfWorkFactory;
            _fileAccessLock = new ReaderWriterLockSlim();
            string directory = JALNOTIX.Core.PlatformPaths.OfExecutingModule().Cache;
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            _treeFile = Path.Combine(directory, "normativesTree.json");
            // For example, id 12 gives `normative-12.json` in the cache folder.
            _filePattern = string.Format("{0}{1}normative-{{0}}.json", directory, Path.DirectorySeparatorChar);
            _entries = new Dictionary<int, NormativeStub>();
        }

        public static ActionResult GetNormativesTree()
        {
            return GetNormativesTree("application/json");
        }

        public static void BlameTree()
        {
            _fileAccessLock.EnterWriteLock();
            try
            {
                if (File.Exists(_treeFile))
                    File.Delete(_treeFile);
            }
            finally
            {
                _fileAccessLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Trims dots and spaces at the seam and joins the number and the name with ". "; for
        /// example, number "1.2. " and name " . Scope" give "1.2. Scope", and an empty number gives
        /// just the name.
        /// </summary>
        private static string GetNodeCaption(NormativeDocumentItem n)
        {
            if (n == null)
                return string.Empty;

            string name = (n.Name ?? string.Empty).TrimStart(' ', '.');
            string number = (n.Number ?? string.Empty).TrimEnd(' ', '.');
            return string.IsNullOrEmpty(number) ? name : string.Join(". ", number, name);
        }

        /// <summary>
        /// Sorts each level by Order; childless nodes get leaf and hasQuestions flags, while others
        /// get a nested items sequence. The recursion is lazy, so each level is produced only when
        /// the serializer walks it.
        /// </summary>
        private static IEnumerable<object> BindItems(IEnumerable<NormativeDocumentItem> nodes)
        {
            foreach (var n in nodes.OrderBy(n => n.Order))
            {
                if (n.Items.Count == 0)
                    yield return new { id = n.Id, text = GetNodeCaption(n), leaf = true, hasQuestions = n.Questions.Count > 0 };
                else
                    yield return new { id = n.Id, text = GetNodeCaption(n), items = BindItems(n.Items) };
            }
        }

        #region ----------------------------- cache for a concrete normative -----------------------------

        /// <summary>
        /// Removes both the map entry and the file, so the next GetNormative reloads the counts and
        /// rewrites the JSON.
        /// </summary>
        public static void Blame(int id)
        {
            string path = string.Format(_filePattern, id);

            _fileAccessLock.EnterWriteLock();
            try
            {
                if (_entries.ContainsKey(id))
                    _entries.Remove(id);
                if (File.Exists(path))
                    File.Delete(path);
            }
            finally
            {
                _fileAccessLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// The cache-hit check needs both the map entry and the file, and it is done under a read
        /// lock. On a miss the counts are always read from the database again, but the file is
        /// written and the stub is stored in the map only when the file is absent. If the file
        /// exists without a map entry, a new stub is returned without being stored.
        /// </summary>
        public static INormativeEntry GetNormative(int id)
        {
            string path = string.Format(_filePattern, id);

            NormativeStub entry;
            bool cached;
            _fileAccessLock.EnterReadLock();
            try
            {
                cached = _entries.TryGetValue(id, out entry) && File.Exists(path);
            }
            finally
            {
                _fileAccessLock.ExitReadLock();
            }
            if (cached)
                return entry;

            entry = new NormativeStub(path, _fileAccessLock);
            Entities.Normative dbEntry;
            using (var uow = _unitOfWorkFactory == null ? null : _unitOfWorkFactory.CreateRead())
            {
                dbEntry = Repository.Of<Entities.Normative>().GetById(id);
                entry.QuestionsCount = dbEntry.QuestionsCount;
                entry.ItemsCount = dbEntry.ItemsCount;
            }

            if (!File.Exists(path))
            {
                // The root node uses the MaterialId as its id and "Code. Name" as its text, and
                // the sections sit under items.
                var tree = new[] { new { id = dbEntry.MaterialId, text = string.Join(". ", dbEntry.Code, dbEntry.Name), items = BindItems(dbEntry.Items) } };

                _fileAccessLock.EnterWriteLock();
                try
                {
                    JsConfig.ExcludeTypeInfo = true;
                    using (var ws = File.Create(path))
                    {
                        JsonSerializer.SerializeToStream(tree, ws);
                    }

                    // The stub is added to the map only after its file is fully written, so a hit
                    // always has a file to read.
                    _entries[id] = entry;
                }
                finally
                {
                    _fileAccessLock.ExitWriteLock();
                }
            }


            return entry;
        }

        #endregion

        #region ----------------------------- cache for normatives tree -----------------------------

        /// <summary>
        /// Same pattern as the course tree: a cache hit streams the file, and a miss builds the
        /// tree from active normatives with CourseTreeCache's reflected method, passing false, and
        /// writes it under the write lock.
        /// </summary>
        public static ActionResult GetNormativesTree(string contentType)
        {
            if (File.Exists(_treeFile))
                return new LockedFileStreamResult(_treeFile, _fileAccessLock, contentType);

            using (var uow = _unitOfWorkFactory == null ? null : _unitOfWorkFactory.CreateRead())
            {
                var dbEntries = Repository.Of<Entities.Normative>().Where(n => n.IsActive);
                var tree = CourseTreeCache.TreeViewModelMethod.Invoke(null, new object[] { dbEntries, false });
                
                _fileAccessLock.EnterWriteLock();
                try
                {
                    JsConfig.ExcludeTypeInfo = true;
                    using (var ws = File.Create(_treeFile))
                    {
                        JsonSerializer.SerializeToStream(tree, ws);
                    }
                }
                finally
                {
                    _fileAccessLock.ExitWriteLock();
                }
            }

            return new LockedFileStreamResult(_treeFile, _fileAccessLock, contentType);
        }

        #endregion

        /// <summary>
        /// Returned to callers as INormativeEntry; it holds the file path and the shared lock so
        /// that RenderItems can copy the JSON to any stream under a read lock.
        /// </summary>
        class NormativeStub : INormativeEntry
        {
            private ReaderWriterLockSlim _fileAccessLock;

            public NormativeStub(string path, ReaderWriterLockSlim fileAccessLock)
            {
                _fileAccessLock = fileAccessLock;
                Path = path;
            }

            public void RenderItems(Stream s)
            {
                _fileAccessLock.EnterReadLock();
                try
                {
                    using (var sr = File.OpenRead(Path))
                    {
                        sr.CopyTo(s);
                    }
                }
                finally
                {
                    _fileAccessLock.ExitReadLock();
                }
            }


            internal string Path { get; private set; }


            public int QuestionsCount { get; internal set; }


            public int ItemsCount { get; internal set; }
        }
    }
}
