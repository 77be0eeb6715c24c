/*
 * The static constructor builds, once per process, two fixed branch trees shared by every provider
 * instance. The first is a personal normative branch holding one default sub-branch; the second is
 * a personal branch holding an uploaded and a generated sub-branch. Each node gets a fixed Guid
 * from the constants, a localized name, an order, an origin and a catalogue type. The virtual
 * properties return these shared objects, so a change made through one provider is seen by all of
 * them. Subclasses decide how named normative sub-branches are built.
 */
using Calvanex.Domain.Catalogue.I18N;
using System;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public abstract class PredefinedCatalogueBranchesProviderBase : IPredefinedCatalogueBranchesProvider
    {
        /// <summary>
        /// uniqueId of PersonalNormativeBranch
        /// </summary>
        public const string PersonalNormativeBranchGuid = "4011fcba-54c5-4d78-9fcd-ab4b765f99f1";
        /// <summary>
        /// uniqueId of PersonalNormativeDefaultSubBranch 
        /// </summary>
        public const string PersonalNormativeDefaultSubBranchGuid = "61b22bb0-0b38-4fa0-978f-28261ac5f4a9";
        /// <summary>
        /// uniqueId of PersonalBranch
        /// </summary>
        public const string PersonalBranchGuid = "82dda1aa-fc45-4bb8-9bdb-f9830c395999";
        /// <summary>
        /// uniqueId of PersonalUploaded subBranch
        /// </summary>
        public const string PersonalUploadedSubBranchGuid = "cb852fff-d2f1-45e4-a9a8-f836547fdc52";
        /// <summary>
        /// uniqueId of PersonalGenerated subBranch
        /// </summary>
        public const string PersonalGeneratedSubBranchGuid = "e4baa1ce-1d7c-4f70-8268-9b04fe4ddd47";


        /// <summary>
        /// These fields are internal and static, so other code in the assembly can read or replace
        /// these nodes, and any replacement applies to every provider at once.
        /// </summary>
        internal static Entities.ContainerBranch _personalNormativeBranch;

        internal static Entities.ContainerBranch _personalNormativeDefaultSubBranch;

        internal static Entities.ContainerBranch _personalBranch;

        internal static Entities.ContainerBranch _personalUploadedSubBranch;

        internal static Entities.ContainerBranch _personalGeneratedSubBranch;

        /// <summary>
        /// Each parent is created before its children. The children receive the parent through
        /// their constructor and are then added to its SubNodes, so parent links and child lists
        /// match.
        /// </summary>
        static PredefinedCatalogueBranchesProviderBase()
        {
            _personalNormativeBranch = new Entities.Simple.SimpleContainerBranch
            {
                UniqueId = new Guid(PersonalNormativeBranchGuid),
                Name = PredefinedBranches.PersonalNormativeBranch,
                Order = 850000,
                Origin = CourseSource.GeneratedFromNormatives,
                CatalogueType = MaterialType.Course
            };

            // Int32.MaxValue is the largest Order a branch can have, placing the default
            // sub-branch at the end of any ascending Order comparison with its siblings.
            _personalNormativeDefaultSubBranch = new Entities.Simple.SimpleContainerBranch(_personalNormativeBranch)
            {
                UniqueId = new Guid(PersonalNormativeDefaultSubBranchGuid),
                Name = PredefinedBranches.PersonalNormativeDefaultSubBranch,
                Order = Int32.MaxValue,
                Origin = CourseSource.GeneratedFromNormatives,
                CatalogueType = MaterialType.Course
            };

            _personalNormativeBranch.SubNodes.Add(_personalNormativeDefaultSubBranch);

            // The normative branch uses Order 850000 and the personal branch 900000. Inside the
            // personal branch, uploaded (1000) has a smaller Order than generated (2000).
            _personalBranch = new Entities.Simple.SimpleContainerBranch
            {
                UniqueId = new Guid(PersonalBranchGuid),
                Name = PredefinedBranches.PersonalBranch,
                Order = 900000,
                Origin = CourseSource.Personal,
                CatalogueType = MaterialType.Course
            };

            // The two personal sub-branches have origins CreatedByUser (2) and GeneratedByUser
            // (4). Together they make up their parent's Personal origin, since Personal is 2 | 4 =
            // 6.
            _personalUploadedSubBranch = new Entities.Simple.SimpleContainerBranch(_personalBranch)
            {
                UniqueId = new Guid(PersonalUploadedSubBranchGuid),
                Name = PredefinedBranches.PersonalUploadedSubBranch,
                Order = 1000,
                Origin = CourseSource.CreatedByUser,
                CatalogueType = MaterialType.Course
            };

            _personalBranch.SubNodes.Add(_personalUploadedSubBranch);

            _personalGeneratedSubBranch = new Entities.Simple.SimpleContainerBranch(_personalBranch)
            {
                UniqueId = new Guid(PersonalGeneratedSubBranchGuid),
                Name = PredefinedBranches.PersonalGeneratedSubBranch,
                Order = 2000,
                Origin = CourseSource.GeneratedByUser,
                CatalogueType = MaterialType.Course
            };

            _personalBranch.SubNodes.Add(_personalGeneratedSubBranch);
        }


        /// <summary>
        /// нормативный сертификационный курс подготовки.
        /// </summary>
        public virtual Entities.ContainerBranch PersonalNormativeBranch
        {
            get { return _personalNormativeBranch; }
        }

        /// <summary>
        /// дефолтный сертификационный курс подготовки.
        /// </summary>
        public virtual Entities.ContainerBranch PersonalNormativeDefaultSubBranch
        {
            get { return _personalNormativeDefaultSubBranch; }
        }

        /// <summary>
        /// курс подготовки пользователя.
        /// </summary>
        public virtual Entities.ContainerBranch PersonalBranch
        {
            get { return _personalBranch; }
        }
        /// <summary>
        /// курс подготовки пользователя, сформированный по результату загрузки во время тренировки.
        /// </summary>
        public virtual Entities.ContainerBranch PersonalUploadedSubBranch
        {
            get { return _personalUploadedSubBranch; }
        }
        /// <summary>
        /// курс подготовки пользователя, сформированный по результату загрузки во время сертифионной подготовки.
        /// </summary>
        public virtual Entities.ContainerBranch PersonalGeneratedSubBranch
        {
            get { return _personalGeneratedSubBranch; }
        }

        /// <summary>
        /// Subclasses build a normative sub-branch with the given name. For example,
        /// InitialPredefinedCatalogueBranchesProvider returns a new container under
        /// PersonalNormativeBranch with Order 100000, origin GeneratedFromNormatives and type
        /// Normative.
        /// </summary>
        public abstract Entities.ContainerBranch GetPersonalNormativeSubBranch(string name);
    }
}
