/*
 * Persisted profession linked to instructions, briefings, subdivisions and a preshift briefing,
 * with validation rules given by data annotations. Name is required and, like AlternativeName,
 * must not contain curly brackets. Period must be a number from 1 to 240, so 0 or 241 fails
 * validation. New instances start active with empty collections, and the display name falls back
 * from AlternativeName to Name.
 */
using System.Collections.Generic;
using Calvanex.I18N;
using Calvanex.Core.ComponentModel;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using UI = Calvanex.I18N.Briefing.UI;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Subdivision professions.
    /// </summary>
    public class Profession : Entity<int>, INamedEntity, IPermanent, ILockable
    {
        public Profession()
        {
            IsActive = true;
            // The collections are created here so code can add to them without null checks;
            // Instructions is a HashSet, so one Instruction instance is held only once.
            Briefings = new List<Briefing>();
            Instructions = new HashSet<Instruction>();
            Subdivisions = new Collection<Subdivision>();
        }

        #region Properties

        /// <summary>
        /// RegularExpressionAttribute requires the whole value to match, so "Welder" passes and
        /// "Welder {2}" fails; null or empty values pass this check, which leaves Name's emptiness
        /// to Required.
        /// </summary>
        private const string NameRegex = @"[^{}]*";

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "Name"),
            Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid"),
            RegularExpression(NameRegex, ErrorMessageResourceType = typeof(Calvanex.I18N.Briefing.UI), ErrorMessageResourceName="NoSquiggleBrackets")]
        public virtual string Name { get; set; }

        /// <summary>
        /// Optional, with no Required: null is allowed, and GetAlternativeNameOrDefault then uses
        /// Name.
        /// </summary>
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "AlternativeName"),
            RegularExpression(NameRegex, ErrorMessageResourceType = typeof(Calvanex.I18N.Briefing.UI), ErrorMessageResourceName="NoSquiggleBrackets")]
        public virtual string AlternativeName { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "PreshiftBriefing")]
        public virtual Briefing PreshiftBriefing { get; set; }

        public virtual int PreshiftBriefingQuestionsCount { get; set; }

        /// <summary>
        /// Instructions
        /// </summary>
        public virtual ICollection<Instruction> Instructions { get; protected set; }

        /// <summary>
        /// Briefings
        /// </summary>
        public virtual IList<Briefing> Briefings { get; protected set; }

        /// <summary>
        /// Has a public setter, unlike Instructions and Briefings, so the whole collection can be
        /// replaced.
        /// </summary>
        public virtual ICollection<Subdivision> Subdivisions { get; set; }
        /// <summary>
        /// Default period of time before re-briefly.
        /// <br/>1, 3, 6, 12...
        /// </summary>
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Briefing.UI), DisplayNameResourceName = "BriefingPeriod"),
            Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid"),
            AnyTypeRegEx(@"\d*", ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "MustBeANumber"),
            Range(1, 240, ErrorMessageResourceType = typeof(Calvanex.I18N.Briefing.UI), ErrorMessageResourceName = "TimeLimitInvalid")]
        public virtual int Period { get; set; }
        public virtual bool IsActive { get; set; }
        // Lockable implementation
        public virtual bool IsLocked { get; set; }
        /// <summary>
        /// Default duration of preshift briefing.
        /// </summary>
        public virtual int PreshiftBriefingPeriod { get; set; }
        #endregion
        /// <summary>
        /// ProfessionReference.ToString relies on this returning Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        public virtual string GetAlternativeNameOrDefault()
        {
            // Whitespace counts as missing: an AlternativeName of "  " yields Name, while "Senior
            // welder" is returned as it is.
            return string.IsNullOrWhiteSpace(AlternativeName) ? Name : AlternativeName;
        }
    }
}
