/*
 * Pairs a persisted normative material with package content loaded lazily by Path from the
 * executing module's normative repository, the same way Course does. QuestionsCount and ItemsCount
 * are stored on the entity, apart from the Questions and Items providers read from the facade, and
 * nothing here keeps the two in step. Forwarded members return defaults when no facade loads.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Calvanex.Courses;
using System.IO;
using Calvanex.Domain.LearningCenter.Caching;
using Calvanex.Courses.Exam;
using Calvanex.Courses.Package;
using Calvanex.Core.ComponentModel;
using Calvanex.Core;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Data.Entities;

    public class Normative : Material, INormativeFacade, IHashedUnique, IUnique, IDisposable
    {
        public Normative()
        {
            // The factory runs once on first use; a null repository or result is cached as null,
            // and Path must be set beforehand.
            _facade = new Lazy<INormativeFacade>(() =>
            {
                var repo = (PContext.ExecutingModule as CalvanexMaterialsModule).Materials.NormativeRepository;
                return repo != null ? repo.Load(Path) : null;
            });
        }

        public virtual Int32 QuestionsCount { get; set; }

        public virtual Int32 ItemsCount { get; set; }

        Lazy<INormativeFacade> _facade;

        TResult GetValue<TResult>(Func<INormativeFacade, TResult> func)
        {
            if (_facade.Value == null)
                return default(TResult);

            return func(_facade.Value);
        }

        public virtual PackageDirectory NormativeDirectory
        {
            get { return GetValue(f => f.NormativeDirectory); }
        }

        public virtual CourseInfo NormativeInfo
        {
            get { return GetValue(f => f.NormativeInfo); }
        }

        public virtual ICourseMemberProvider<NormativeQuestion> Questions
        {
            get { return GetValue(f => f.Questions); }
        }

        public virtual TreeMemberProvider<NormativeDocumentItem> Items
        {
            get { return GetValue(f => f.Items); }
        }

        string INormativeFacade.FileName
        {
            get { return GetValue(f => f.FileName); }
        }

        /// <summary>
        /// Dispose is empty; the cached facade stays.
        /// </summary>
        void IDisposable.Dispose() { }

        /// <summary>
        /// Unlike Course, this class has no explicit IUnique.Version, so that member is met by the
        /// public Version inherited from Material.
        /// </summary>
        Guid IUnique.Id
        {
            get { return MaterialId; }
        }

        string IHashedUnique.Hash
        {
            get { return Checksum; }
        }
    }
}
