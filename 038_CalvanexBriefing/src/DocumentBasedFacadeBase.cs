/*
 * Opens the course partition of a package through the given reader and exposes it as a document
 * facade. Identity comes from the lazily read /.info file, and the version is parsed from the
 * package file name. A tree of document items is built from the /items directory. The constructor
 * registers the instance in CoursesCache before it builds the item provider, because the provider
 * receives that cache entry. Dispose releases the reader and removes the entry.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses;
using Calvanex.Courses.Caching;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;
using DocumentItemStub = Calvanex.Briefing.Instructions.DocumentItemStub;

namespace Calvanex.Briefing
{
    public class DocumentBasedFacadeBase : IDocumentBasedFacade
    {
        public DocumentBasedFacadeBase(ICoursePackageReader reader)
        {
            Reader = reader;
            MaterialDirectory = reader.OpenPartition(PackagePartitionType.Course);
            _info = new Lazy<MaterialInfo>(() => MaterialDirectory.GetFile("/.info").AsObject<MaterialInfo>());
            _version = CaclVersion(reader.FileName);

            CacheEntry = CoursesCache.Add(this);

            var stub = new DocumentHeadingStub();

            // Reading MaterialInfo here forces the lazy /.info load during construction. Only Docx
            // materials read /.heading; other materials keep a default stub.
            if (this.MaterialInfo.FileExtension == FileExtension.Docx)
                stub = MaterialDirectory.GetFile("/.heading").AsObject<DocumentHeadingStub>();

            var provider = new CourseMemberProvider<IDocumentBasedFacade, InstructionDocumentItem, DocumentItemStub>
                               (MaterialDirectory.GetDirectory("/items"), this, CacheEntry, _version);

            // A null Headings list is replaced by an empty one, so the tree then starts with no
            // listed top-level headings.
            Items = new TreeMemberProvider<InstructionDocumentItem>(provider, stub.Headings ?? new List<Guid>(0));
        }

        /// <summary>
        /// The version is the number after the first underscore of the file name without its
        /// extension, plus one; a name with no underscore gives 1. For example, doc_4 gives 5 and
        /// doc gives 1. A suffix that is not a number, such as in doc_a or doc_, makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        private int CaclVersion(string path)
        {
            var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            var separatorIndex = fileName.IndexOf("_");

            if (separatorIndex < 0)
                return 1;

            return Convert.ToInt32(fileName.Substring(separatorIndex + 1)) + 1;
        }

        private readonly Lazy<MaterialInfo> _info;
        protected readonly int _version;

        protected ICoursePackageReader Reader { get; private set; }
        protected CoursesCacheEntry CacheEntry { get; private set; }

        #region IDisposable
        /// <summary>
        /// The cache entry registered in the constructor is removed even when Reader is null.
        /// </summary>
        public void Dispose()
        {
            if (Reader != null)
                Reader.Dispose();

            CoursesCache.Remove(CacheEntry);
        }

        #endregion
        
        #region IDocumentBasedFacade
        #region IUnique
        public virtual Guid Id
        {
            get { return this.MaterialInfo.Id; }
        }
        #endregion

        public virtual int Version
        {
            get { return _version; }
        }

        public virtual System.IO.Stream OpenSourceStream()
        {
            // Unlike the whole-text and heading streams, the source is opened unbuffered; each
            // call returns a new stream for the caller to dispose.
            return MaterialDirectory.GetFile("/.source").OpenUnbuffered();
        }

        public virtual System.IO.Stream GetWholeText()
        {
            return MaterialDirectory.GetFile("/.wholeText").Open();
        }

        public virtual System.IO.Stream GetWholeHeading()
        {
            return MaterialDirectory.GetFile("/.wholeHeading").Open();
        }
        #endregion

        #region IMaterialDirectoryFacade
        public PackageDirectory MaterialDirectory { get; private set; }
        public MaterialInfo MaterialInfo { get { return _info.Value; } }
        #endregion

        public TreeMemberProvider<InstructionDocumentItem> Items { get; private set; }

        public string FileName
        {
            get { return Reader.FileName; }
        }
    }
}
