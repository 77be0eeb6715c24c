/*
 * Groups worker logins under a session that has an anonymity flag and a Destination value.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	public class Session : Entity<int>
	{
		public Session()
		{
			// Starts as a HashSet, so the same login object is held once.
			Logins = new HashSet<LoginResult>();
		}
		public virtual bool IsAnonymous { get; set; }

		public virtual ICollection<LoginResult> Logins { get; protected set; }

		public virtual int Destination { get; set; }
	}
}
