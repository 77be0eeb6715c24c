using Calvanex.Briefing.Domain.Entities;
namespace Calvanex.Briefing.Domain.NotPersisted
{
    using System.ComponentModel.DataAnnotations;
    using Calvanex.I18N.Domain;

    /// <summary>
    /// The terminal type.
    /// </summary>
    public enum TerminalType
    {
        /// <summary>
        /// The calvanex.
        /// </summary>
        [Display(Name = "TerminalTypeCalvanex", ResourceType = typeof(Terminal))]
        Calvanex,

        /// <summary>
        /// The pin.
        /// </summary>
        [Display(Name = "TerminalTypePin", ResourceType = typeof(Terminal))]
        Pin
    }
}
