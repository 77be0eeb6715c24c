/*
 * Persisted entity holding a profile name, a profession name and a sync profile id as plain
 * values, not entity references.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{

    public class IntegrationProfileReference: Entity<int>
	{
		#region Properties

		public virtual string Profile { get; set; }
		public virtual string Profession { get; set; }
        public virtual int SyncProfileId { get; set; }


		#endregion
	}
}
