/*
 * Persisted advert entity recording which material workers must read, by when, for which
 * subdivisions, and the results collected. Its material content is read through an incident facade
 * loaded from Path. A loader resolved once for the whole process builds each advert's facade the
 * first time any delegating member is read. GetValue routes those members so that a missing facade
 * yields default values instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Calvanex.Briefing.Incidents;
using Calvanex.Core.ComponentModel;
using Calvanex.I18N;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using AdvertResources = Calvanex.I18N.Briefing.Advert;

namespace Calvanex.Briefing.Domain.Entities
{
    public class Advert : Entity<int>, IPermanent, IIncidentFacade, INamedEntity
    {
        /// <summary>
        /// Resolved from the executing module's container on first use and then shared by every
        /// Advert instance. If it resolves to null, every advert's facade is null.
        /// </summary>
        private static readonly Lazy<IMaterialLoader<IIncidentFacade>> _loader =
            new Lazy<IMaterialLoader<IIncidentFacade>>(
                () => PContext.ExecutingModule.Kernel.Resolver.Resolve<EapIncidentLoader>());

        /// <summary>
        /// Per-instance facade, so each advert loads its material at most once.
        /// </summary>
        private readonly Lazy<IIncidentFacade> _facade;

        public Advert()
        {
            // New adverts start active, with empty result and subdivision collections, so callers
            // can add items without null checks.
            IsActive = true;
            Results = new List<AdvertResult>();
            Subdivisions = new System.Collections.ObjectModel.Collection<Subdivision>();
            // Path is read when the facade is first needed, not here. Path must therefore be set
            // before touching IncidentInfo, Pages, FileName, IncidentDirectory or the IUnique
            // members. A later change to Path does not reload the facade.
            _facade = new Lazy<IIncidentFacade>(() => _loader.Value?.Load(Path));
        }

        private TResult GetValue<TResult>(Func<IIncidentFacade, TResult> func)
        {
            // With no facade, Id yields Guid.Empty, Version yields 0, and Pages, IncidentInfo,
            // FileName and OpenSourceStream yield null.
            return _facade.Value == null ? default(TResult) : func.Invoke(_facade.Value);
        }

        public virtual AdvertType Type { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(AdvertResources), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual String Name { get; set; }

        public virtual String Path { get; set; }

        public virtual DateTime UploadDate { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(AdvertResources), DisplayNameResourceName = "ForAllWolkers")]
        public virtual bool ForAllWolkers { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(AdvertResources), DisplayNameResourceName = "PassUntil")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [IsDateTime(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "InvalidDateFormat")]
        public virtual DateTime PassUntil { get; set; }

        public virtual ICollection<Subdivision> Subdivisions { get; set; }

        public virtual IList<AdvertResult> Results { get; protected set; }

        public virtual bool IsActive { get; set; }

        /// <summary>
        /// The explicit IUnique members take identity from the loaded material, not from the
        /// entity's int key.
        /// </summary>
        Guid Calvanex.Courses.IUnique.Id => this.GetValue(e => e.Id);

        int Calvanex.Courses.IUnique.Version => this.GetValue(e => e.Version);

        public virtual void Dispose()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual Calvanex.Courses.Package.PackageDirectory IncidentDirectory
        {
            get { return this.GetValue(e => e.IncidentDirectory); }
        }

        public virtual MaterialInfo IncidentInfo
        {
            get { return this.GetValue(e => e.IncidentInfo); }
        }

        public virtual IncidentPageReference[] Pages
        {
            get { return this.GetValue(e => e.Pages); }
        }

        public virtual Stream OpenSourceStream()
        {
            // Returns null rather than throwing when no facade could be loaded.
            return this.GetValue(e => e.OpenSourceStream());
        }

        public virtual String FileName => this.GetValue(i => i.FileName);
    }
}
