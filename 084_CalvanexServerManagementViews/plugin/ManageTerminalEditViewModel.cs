/*
 * Flattens a terminal's editable fields for its edit form, while Terminal and TerminalType carry
 * domain types from the briefing namespaces alongside the plain values.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// A terminal as its edit form shows it.
    /// </summary>
    public class ManageTerminalEditViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string BindingKey { get; set; }

        public string ClientHostInfo { get; set; }

        /// <summary>
        /// This is non-nullable, so a terminal whose port was never bound reads 0 here.
        /// </summary>
        public int ServicePort { get; set; }

        public bool DisallowExit { get; set; }

        public bool AllowLoginFromMobile { get; set; }

        public bool IsRemote { get; set; }

        public string Pin { get; set; }

        public int StartingPageMode { get; set; }

        /// <summary>
        /// Subdivisions are held as one string, not as a collection.
        /// </summary>
        public string SubdivisionsList { get; set; }

        public Terminal Terminal { get; set; }

        public TerminalType TerminalType { get; set; }
    }
}
