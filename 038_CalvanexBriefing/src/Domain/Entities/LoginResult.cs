/*
 * Records one worker login within a session, with evidence and date.
 */
using System;
using JALNOTIX.Core.Data;


namespace Calvanex.Briefing.Domain.Entities
{
	public class LoginResult : Entity<int>, IResult, IWorkerContainingEntity
	{
		public virtual Session Session { get; set; }

		public virtual Worker Worker { get; set; }

		public virtual string Evidence { get; set; }

		public virtual DateTime ActualDate { get; set; }
	}
}
