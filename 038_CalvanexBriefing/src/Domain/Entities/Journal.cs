/*
 * Persisted journal record naming a template file by path, with a flag that tells a user template
 * apart from a built-in one.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public class Journal : Entity <int>
    {
        public Journal()
        {
        }

        #region Properties

        public virtual string Name { get; set; }
        public virtual string TemplatePath { get; set; }
        public virtual bool IsUserTemplate { get; set; }

        #endregion
    }
}
