/*
 * Combines a persisted course material with its package content. The entity itself stores the
 * tickets count, the SCORM flag, attempts and profiles. Every content member is forwarded to an
 * ICourseFacade, loaded on first use by Path from the executing module's course repository. When
 * no facade can be had, each forwarded member returns its type's default instead of throwing. The
 * interface members map identity, version and hash onto the inherited MaterialId, Version and
 * Checksum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Data.Entities;
    using Calvanex.Courses;
    using Calvanex.Courses.Exam;
    using Calvanex.Courses.Package;
    using Calvanex.Domain.LearningCenter.Caching;
    using Calvanex.Core.ComponentModel;
    using Calvanex.Core;

    public class Course : Material, ICourseFacade, IHashedUnique, IUnique, IReference, IDisposable
    {
        public Course()
        {
            // The factory runs once, on the first access to Value, so Path must be set before any
            // content member is read. The result, a null one included, is cached for the object's
            // life.
            _facade = new Lazy<ICourseFacade>(() =>
            {
                // The executing module must be a CalvanexMaterialsModule for this cast to give a
                // usable value; a null repository yields a null facade.
                var repo = (PContext.ExecutingModule as CalvanexMaterialsModule).Materials.CourseRepository;
                return repo != null ? repo.Load(Path) : null;
            });

            // Profiles is a HashSet, so a Profile equal to one already held is not added again;
            // Attempts keeps order and allows repeats.
            Attempts = new List<Attempt>();
            Profiles = new HashSet<Profile>();
        }

        Lazy<ICourseFacade> _facade;

        /// <summary>
        /// This guard serves every forwarded member: with no facade it returns default(TResult).
        /// Reference members then yield null, and LastModified yields DateTime.MinValue.
        /// </summary>
        TResult GetValue<TResult>(Func<ICourseFacade, TResult> func)
        {
            if (_facade.Value == null)
                return default(TResult);

            return func(_facade.Value);
        }

        public virtual Int32 TicketsCount { get; set; }

        public virtual Boolean HasScorms { get; set; }

        public virtual IList<Attempt> Attempts { get; protected set; }
        public virtual ICollection<Profile> Profiles { get; protected set; }

        public virtual PackageDirectory CourseDirectory
        {
            get { return GetValue(f => f.CourseDirectory); }
        }

        public virtual PackageDirectory TicketsDirectory
        {
            get { return GetValue(f => f.TicketsDirectory); }
        }

        public virtual CourseInfo CourseInfo
        {
            get { return GetValue(f => f.CourseInfo); }
        }

        public virtual TicketsInfo TicketsInfo
        {
            get { return GetValue(f => f.TicketsInfo); }
        }

        public virtual DateTime LastModified
        {
            get { return GetValue(f => f.LastModified); }
        }

        public virtual IExamAssessor Assessor
        {
            get { return GetValue(f => f.Assessor); }
        }

        public virtual ICourseMemberProvider<CourseQuestion> Questions
        {
            get { return GetValue(f => f.Questions); }
        }

        public virtual ICourseMemberProvider<CourseTopic> Topics
        {
            get { return GetValue(f => f.Topics); }
        }

        public virtual ICourseMemberProvider<CourseScormReference> Scorms
        {
            get { return GetValue(f => f.Scorms); }
        }

        public virtual ICourseMemberProvider<CourseDocumentReference> Documents
        {
            get { return GetValue(f => f.Documents); }
        }

        public virtual ICourseMemberProvider<CourseTicket> Tickets
        {
            get { return GetValue(f => f.Tickets); }
        }

        public virtual ICourseMemberProvider<CoursePdfDocumentReference> PdfDocuments
        {
            get { return GetValue(f => f.PdfDocuments); }
        }

        public virtual ICourseMemberProvider<CourseTrainingReference> Trainings
        {
            get { return GetValue(f => f.Trainings); }
        }

        public virtual IMaterialFacade GetTrainingFacadeByCode(string code)
        {
            return GetValue(f => f.GetTrainingFacadeByCode(code));
        }

        public virtual PackageFile GetInternalFile(string path)
        {
            return GetValue(f => f.GetInternalFile(path));
        }

        /// <summary>
        /// This is an explicit implementation, reachable only through an ICourseFacade reference.
        /// </summary>
        string ICourseFacade.FileName
        {
            get { return GetValue(f => f.FileName); }
        }

        /// <summary>
        /// The void call is wrapped in a lambda returning null so it can go through GetValue; with
        /// no facade nothing happens.
        /// </summary>
        public virtual void ClearCache()
        {
            GetValue<object>(f => { f.ClearCache(); return null; });
        }

        /// <summary>
        /// Dispose does nothing, and the cached facade is neither released nor reset.
        /// </summary>
        void IDisposable.Dispose() { }

        /// <summary>
        /// Casts the facade to IReference, so a facade that does not implement IReference throws
        /// InvalidCastException here.
        /// </summary>
        Stream IReference.OpenStream()
        {
            if (_facade.Value == null)
                return null;

            return ((IReference)_facade.Value).OpenStream();
        }

        Guid IUnique.Id
        {
            get { return MaterialId; }
        }

        int IUnique.Version
        {
            get { return Version; }
        }

        string IHashedUnique.Hash
        {
            get { return Checksum; }
        }
    }
}
