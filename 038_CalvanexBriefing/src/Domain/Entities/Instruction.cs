/*
 * Persisted instruction whose own fields (name, number, path, upload date, flags, professions) sit
 * beside document content read lazily from the file at Path. A loader, resolved once and shared by
 * all instances, turns Path into an IInstructionFacade the first time any facade-backed member is
 * used. Every such member then goes through GetValue. Path must be set before that first access,
 * because the Lazy caches whatever the first load returns, null included. When no loader or facade
 * is available, the facade-backed members return default values instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Briefing.Instructions;
using Calvanex.Courses;
using Calvanex.Core.ComponentModel;
using Calvanex.I18N;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core;
using Calvanex.Courses.Package;
using System.ComponentModel.DataAnnotations;
using Calvanex.Briefing.Instructions;
using Calvanex.I18N.Briefing;

namespace Calvanex.Briefing.Domain.Entities
{
    public class Instruction : Entity<int>, IPermanent, IInstructionFacade, INamedEntity, ILockable
    {
        /// <summary>
        /// Static, so it is shared by all instances and resolved from the module's resolver only on
        /// the first facade load, not when the type is loaded.
        /// </summary>
        private static readonly Lazy<IMaterialLoader<IInstructionFacade>> _loader;

        /// <summary>
        /// Per-instance facade: the first read of Value loads the document from Path, and later
        /// reads reuse that cached result.
        /// </summary>
        private readonly Lazy<IInstructionFacade> _facade;
        static Instruction()
        {
            _loader = new Lazy<IMaterialLoader<IInstructionFacade>>(
                () => PContext.ExecutingModule.Kernel.Resolver.Resolve<EipInstructionLoader>());
        }
        public Instruction()
        {
            IsLocked = false;
            IsActive = true;
            Professions = new HashSet<Profession>();
            // The delegate runs at the first facade access, not here, so Path may still be
            // assigned after construction.
            _facade = new Lazy<IInstructionFacade>(() =>
            {
                // A null loader leaves the facade null, which GetValue turns into default results.
                if (_loader.Value == null)
                {
                    return null;
                }
                return _loader.Value.Load(Path);
            });
        }

        /// <summary>
        /// Applies func to the loaded facade, or returns default(TResult) when there is none: null
        /// for references, 0 for Version and Guid.Empty for Id.
        /// </summary>
        private TResult GetValue<TResult>(Func<IInstructionFacade, TResult> func)
        {
            if (_facade.Value == null)
            {
                return default(TResult);
            }
            return func(_facade.Value);
        }

        public virtual bool IsPeriodic
        {
            get;
            set;
        }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Briefing.Instruction), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual string Name
        {
            get;
            set;
        }
        public virtual string Number
        {
            get;
            set;
        }
        public virtual string Path
        {
            get;
            set;
        }
        public virtual DateTime UploadDate
        {
            get;
            set;
        }

        public virtual int QuestionsCount { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Briefing.Instruction), DisplayNameResourceName = "Professions")]
        public virtual ICollection<Profession> Professions
        {
            get;
            set;
        }

        public virtual void AddToProfession(Profession profession)
        {
            // Adds only on this side; the Profession's own Instructions collection is not updated
            // here.
            Professions.Add(profession);
        }

        public virtual bool IsActive
        {
            get;
            set;
        }
        #region IUnique

        /// <summary>
        /// Explicit implementations, reachable only through an IUnique reference; they report the
        /// facade's Id and Version, not the entity's int key.
        /// </summary>
        Guid IUnique.Id
        {
            get { return GetValue(f => f.Id); }
        }

        int IUnique.Version
        {
            get { return GetValue(f => f.Version); }
        }

        #endregion

        /// <summary>
        /// Empty, so a loaded facade stays alive; only ForceDisposeFacade releases it.
        /// </summary>
        public virtual void Dispose()
        {

        }
        #region IMaterialDirectoryFacade

        public virtual PackageDirectory MaterialDirectory
        {
            get
            {
                return GetValue(f => ((IMaterialDirectoryFacade)f).MaterialDirectory);
            }
        }

        #endregion

        #region IDocumentBasedFacade

        public virtual MaterialInfo MaterialInfo
        {
            get
            {
                return GetValue(f => ((IDocumentBasedFacade)f).MaterialInfo);
            }
        }

        public virtual MaterialAdditionalInfo MaterialAdditionalInfo
        {
            get
            {
                return GetValue(f => f.MaterialAdditionalInfo);
            }
        }

        public virtual TreeMemberProvider<InstructionDocumentItem> Items
        {
            get
            {
                return GetValue(f => ((IDocumentBasedFacade)f).Items);
            }
        }

        public virtual string FileName
        {
            get
            {
                return GetValue(f => ((IDocumentBasedFacade)f).FileName);
            }
        }

        /// <summary>
        /// Returns null when no facade could be loaded, so callers must check before reading.
        /// </summary>
        public virtual Stream OpenSourceStream()
        {
            return GetValue(f => ((IDocumentBasedFacade)f).OpenSourceStream());
        }

        public virtual Stream GetWholeText()
        {
            return GetValue(f => ((IDocumentBasedFacade)f).GetWholeText());
        }

        public virtual Stream GetWholeHeading()
        {
            return GetValue(f => ((IDocumentBasedFacade)f).GetWholeHeading());
        }

        /// <summary>
        /// Passes the lookup to the facade; the result is null when there is no facade.
        /// </summary>
        public virtual InstructionDocumentItem FindItemByNumber(string number)
        {
            return GetValue(f => f.FindItemByNumber(number));
        }
        #endregion

        #region IQuestionFacade

        public virtual ICourseMemberProvider<BriefingQuestion> Questions
        {
            get
            {
                return GetValue(f => ((IQuestionFacade)f).Questions);
            }
        }

        #endregion

        /// <summary>
        /// Returns Name, which is null until set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        // Lockable implementation
        public virtual bool IsLocked { get; set; }

        /// <summary>
        /// Reading _facade.Value forces the load if it has not run yet, so an unloaded instruction
        /// is loaded just to be disposed. The Lazy keeps the disposed facade afterwards, and later
        /// facade-backed calls reach that same instance.
        /// </summary>
        public virtual void ForceDisposeFacade()
        {
            if (_facade.Value != null && _facade.Value != null)
            {
                _facade.Value.Dispose();
            }
        }
    }
}
