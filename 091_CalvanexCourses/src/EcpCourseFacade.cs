/*
 * Exposes an opened course package as a course. It reads the course and tickets partitions, lazily
 * deserializes their header files, and builds one member provider per kind of course part over the
 * matching package folder. The constructor registers the facade with CoursesCache first. It hands
 * the returned entry and the course version to every provider, so members fetched by GetById are
 * cached under their GUID and that version. ClearCache walks the package folders and evicts the
 * same GUID and version keys. Dispose closes the reader and removes the cache entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Calvanex.Courses
{
    using Caching;
    using Exam;
    using Package;
    using Stubs;
    using ICSharpCode.SharpZipLib.Zip;

    public class EcpCourseFacade : ICourseFacade
    {
        private ICoursePackageReader _reader;
        private Lazy<CourseInfo> _courseInfo;
        private Lazy<TicketsInfo> _ticketsInfo;
        private Lazy<FileInfo> _fileInfo;
        private Lazy<String> _hash;
        /// <summary>
        /// Returned by CoursesCache.Add when the facade is built; shared by all seven providers and
        /// handed back to CoursesCache.Remove on Dispose.
        /// </summary>
        private CoursesCacheEntry _cacheEntry;

        public EcpCourseFacade(ICoursePackageReader reader)
        {
            _reader = reader;
            CourseDirectory = _reader.OpenPartition(PackagePartitionType.Course);
            TicketsDirectory = _reader.OpenPartition(PackagePartitionType.Tickets);
            // The providers below read CourseInfo.Version, so this header is in fact deserialized
            // during the constructor, not later.
            _courseInfo = new Lazy<CourseInfo>(() => CourseDirectory.GetFile("/.info").AsObject<CourseInfo>());
            // A tickets partition without a header file yields an empty TicketsInfo instead of
            // null.
            _ticketsInfo = new Lazy<TicketsInfo>(() =>
            {
                var file = TicketsDirectory.GetFile("/.info");
                return file != null ? file.AsObject<TicketsInfo>() : new TicketsInfo();
            });
            // Taken from the "hash" entry of the course parameters; null when the entry is absent.
            _hash = new Lazy<string>(() => 
            {
                String s;
                return CourseInfo.Params.TryGetValue("hash", out s) ? s : null;
            });
            // The package file's timestamp is read once, on first use of LastModified, and kept
            // afterwards.
            _fileInfo = new Lazy<FileInfo>(() => new FileInfo(_reader.FileName));
            // The assessor receives the facade while Questions and the other provider properties
            // are still null.
            Assessor = new DefaultAssessor(this);
            // Registration must come before the providers, because each of them is given the
            // returned entry.
            _cacheEntry = CoursesCache.Add(this);
            // If GetDirectory returns null for a folder, the provider is simply empty; only the
            // tickets provider passes true to skip files marked deleted, and it reads the whole
            // tickets partition rather than a subfolder.
            Questions = new CourseMemberProvider<ICourseFacade, CourseQuestion, QuestionStub>(CourseDirectory.GetDirectory("/questions"), this, _cacheEntry, CourseInfo.Version, false);
            Documents = new CourseMemberProvider<ICourseFacade, CourseDocumentReference, DocumentReferenceStub>(CourseDirectory.GetDirectory("/docs"), this, _cacheEntry, CourseInfo.Version, false);
            Scorms = new CourseMemberProvider<ICourseFacade, CourseScormReference, ScormReferenceStub>(CourseDirectory.GetDirectory("/scorms"), this, _cacheEntry, CourseInfo.Version, false);
            Topics = new CourseMemberProvider<ICourseFacade, CourseTopic, TopicStub>(CourseDirectory.GetDirectory("/topics"), this, _cacheEntry, CourseInfo.Version, false);
            Tickets = new CourseMemberProvider<ICourseFacade, CourseTicket, TicketStub>(TicketsDirectory, this, _cacheEntry, CourseInfo.Version, true);
            PdfDocuments = new CourseMemberProvider<ICourseFacade, CoursePdfDocumentReference, PdfDocumentReferenceStub>(CourseDirectory.GetDirectory("/pdf"), this, _cacheEntry, CourseInfo.Version, false);
            Trainings = new CourseMemberProvider<ICourseFacade, CourseTrainingReference, TrainingReferenceStub>(CourseDirectory.GetDirectory("/trainings"), this, _cacheEntry, CourseInfo.Version, false);
        }

        public PackageDirectory CourseDirectory { get; private set; }

        public PackageDirectory TicketsDirectory { get; private set; }

        public CourseInfo CourseInfo { get { return _courseInfo.Value; } }

        public TicketsInfo TicketsInfo { get { return _ticketsInfo.Value; } }

        /// <summary>
        /// Comes from the package file on disk, not from the Timestamp in the course header.
        /// </summary>
        public DateTime LastModified { get { return _fileInfo.Value.LastWriteTime; } }

        public string FileName { get { return _reader.FileName; } }

        public IExamAssessor Assessor { get; private set; }

        public ICourseMemberProvider<CourseQuestion> Questions { get; private set; }

        public ICourseMemberProvider<CourseTopic> Topics { get; private set; }

        public ICourseMemberProvider<CourseScormReference> Scorms { get; private set; }

        public ICourseMemberProvider<CourseDocumentReference> Documents { get; private set; }

        public ICourseMemberProvider<CourseTicket> Tickets { get; private set; }

        public ICourseMemberProvider<CoursePdfDocumentReference> PdfDocuments { get; private set; }

        public ICourseMemberProvider<CourseTrainingReference> Trainings { get; private set; }

        /// <summary>
        /// A training's files lie under itrainings/{code}, where the course writer puts them.
        /// </summary>
        public IMaterialFacade GetTrainingFacadeByCode(string code)
        {
            var directory = CourseDirectory.GetDirectory("/itrainings/" + code);
            // Null when the package has no folder for the code; the material facade is dated with
            // the package file's write time.
            return directory != null ? new PackageDirectoryMaterialFacade(directory, LastModified) : null;
        }

        /// <summary>
        /// Paths are resolved against the course partition only, not the tickets partition.
        /// </summary>
        public PackageFile GetInternalFile(string path)
        {
            return CourseDirectory.GetFile(path);
        }

        /// <summary>
        /// Closes the package reader, then drops this course's entry from CoursesCache.
        /// </summary>
        public void Dispose()
        {
            if (_reader != null)
                _reader.Dispose();
            CoursesCache.Remove(_cacheEntry);
        }

        /// <summary>
        /// Every file named by a GUID, in both partitions and all their subfolders, is evicted
        /// under that GUID and the current course version, the same key
        /// CourseMemberProvider.GetById caches under; the facade itself is evicted last.
        /// </summary>
        public void ClearCache()
        {
            var version = CourseInfo.Version;
            ClearCache(CourseDirectory, version);
            ClearCache(TicketsDirectory, version);
            CoursesCache.Evict(this);
        }

        /// <summary>
        /// Recursive; a null directory is ignored, and files whose names do not parse as a Guid,
        /// such as the .info header, are skipped.
        /// </summary>
        private static void ClearCache(PackageDirectory directory, int version)
        {
            if (directory == null)
                return;
            foreach (var member in directory.Members)
            {
                Guid id;
                var subDirectory = member as PackageDirectory;
                if (subDirectory != null)
                    ClearCache(subDirectory, version);
                else if (Guid.TryParse(member.Name, out id))
                    CoursesCache.Evict(new UniqueObject(id, version));
            }
        }

        /// <summary>
        /// Only a course whose source is CreatedByUser may be read this way; other sources throw
        /// NotSupportedException, while a user course without a .source file gives null.
        /// </summary>
        public Stream OpenStream()
        {
            if (CourseInfo.Source == CourseSource.CreatedByUser)
            {
                var file = CourseDirectory.GetFile(".source");
                if (file == null)
                    return null;
                return file.Open();
            }
            throw new NotSupportedException("Allowed only for user courses");
        }

        #region IHashedUnique

        /// <summary>
        /// Identity comes from the course header: Id and Version from CourseInfo, Hash from its
        /// parameters.
        /// </summary>
        Guid IUnique.Id { get { return CourseInfo.Id; } }

        Int32 IUnique.Version { get { return CourseInfo.Version; } }

        String IHashedUnique.Hash { get { return _hash.Value; } }

        #endregion
    }

    /// <summary>
    /// Serves the course parts of one kind from a package folder, where each file holds one
    /// serialized stub named by its GUID; a stub is deserialized and turned into a member only on
    /// first request.
    /// </summary>
    public class CourseMemberProvider<TFacade, TMember, TStub> : ICourseMemberProvider<TMember>
        where TMember : class, IUnique
        where TStub : Stubs.StubBase<TFacade, TMember>
    {
        /// <summary>
        /// The course version; it is stamped onto every stub read and forms part of the cache key.
        /// </summary>
        private Int32 _version;
        private CoursesCacheEntry _courseEntry;
        private IDictionary<Guid, Lazy<TMember>> _objects;
        private Guid[] _keys;

        /// <summary>
        /// Used by Randomize to reuse the already built lazy members in a new order.
        /// </summary>
        public CourseMemberProvider(CoursesCacheEntry courseEntry, Int32 version, IDictionary<Guid, Lazy<TMember>> objects, Guid[] keys)
        {
            _courseEntry = courseEntry;
            _version = version;
            _objects = objects;
            _keys = keys;
        }

        public CourseMemberProvider(PackageDirectory dir, TFacade facade, CoursesCacheEntry courseEntry, Int32 version): this(dir, null, facade, courseEntry, version, false)
        {
        }

        public CourseMemberProvider(PackageDirectory dir, TFacade facade, CoursesCacheEntry courseEntry, Int32 version, bool filterDeleted): this(dir, null, facade, courseEntry, version, filterDeleted)
        {
        }

        public CourseMemberProvider(PackageDirectory dir, Guid[] only, TFacade facade, CoursesCacheEntry courseEntry, Int32 version, bool filterDeleted)
        {
            _version = version;
            _courseEntry = courseEntry;
            if (dir == null)
            {
                _objects = new Dictionary<Guid, Lazy<TMember>>(0);
                _keys = new Guid[0];
            }
            else
            {
                // Files whose names start with a dot, such as the header, are not members; every
                // other file must be named by a GUID, or Guid.Parse below throws.
                var files = dir.Members.OfType<PackageFile>().Where(f => !f.Name.StartsWith("."));
                if (only != null)
                {
                    // Names are matched against Guid.ToString(), the lowercase hyphenated form,
                    // with ordinal string comparison, so a file named in another form is left out.
                    var guids = only.Select(g => g.ToString()).ToList();
                    files = files.Where(f => guids.Contains(f.Name));
                }
                if (filterDeleted)
                    files = files.Where(f => !f.Deleted);

                // Each value is deserialized once, on first access; the stub's Version is
                // overwritten with the course version before ToMember builds the member from the
                // facade.
                _objects = files.ToDictionary(k => Guid.Parse(k.Name), v => new Lazy<TMember>(() =>
                {
                    var stub = v.AsObject<TStub>();
                    stub.Version = version;
                    return stub.ToMember(facade);
                }));

                _keys = _objects.Keys.ToArray();
            }
        }

        public virtual bool Contains(Guid guid)
        {
            // Linear scan over the keys.
            return _keys.Any(k => k.Equals(guid));
        }


        public virtual int Count
        {
            get { return _objects.Count; }
        }

        /// <summary>
        /// Looks in CoursesCache first under (guid, course version); on a miss it forces the lazy
        /// member, which is null for an unknown GUID, and adds the result to the cache.
        /// </summary>
        public virtual TMember GetById(Guid guid)
        {
            var cachedObject = CoursesCache.ObtainObject(new UniqueObject(guid, _version));
            if (cachedObject != null)
                return cachedObject as TMember;

            TMember value = default(TMember);
            Lazy<TMember> obj;
            if (_objects.TryGetValue(guid, out obj))
                value = obj.Value;
            CoursesCache.Add(value);
            return value;
        }

        /// <summary>
        /// Goes through GetById, so cached copies are used; an index at or past Count gives null.
        /// </summary>
        public virtual TMember GetAtIndex(int index)
        {
            if (index >= _objects.Count)
                return default(TMember);
            return GetById(_keys[index]);
        }

        /// <summary>
        /// Both orderings start from a new Random with the same seed, so they draw the same number
        /// sequence, and a given seed always yields the same order; the new provider shares the
        /// existing Lazy objects, so members already loaded are not read again.
        /// </summary>
        public ICourseMemberProvider<TMember> Randomize(int seed)
        {
            var rand = new Random(seed);

            var objects = _objects.OrderBy(o => rand.Next()).ToDictionary(k => k.Key, v => v.Value);

            rand = new Random(seed);
            var keys = _keys.OrderBy(o => rand.Next()).ToArray();

            return new CourseMemberProvider<TFacade, TMember, TStub>(_courseEntry, _version, objects, keys);
        }

        /// <summary>
        /// Reads the lazy values directly, in dictionary order, without consulting or filling
        /// CoursesCache.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerator<TMember> GetEnumerator()
        {
            return _objects.Values.Select(o => o.Value).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    
}
