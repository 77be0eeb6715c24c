/*
 * Persisted schedule record naming a template file by path, with a flag for user templates.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public class Schedule: Entity <int>
    {
        public Schedule()
        {
        }

        #region Properties

        public virtual string Name { get; set; }
        public virtual string TemplatePath { get; set; }
        public virtual bool IsUserTemplate { get; set; }

        #endregion
    }
}
