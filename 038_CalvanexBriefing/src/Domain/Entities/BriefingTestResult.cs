/*
 * Records one worker's attempt at a briefing test. It stores the login, briefing type, attempt
 * number, pass and completion flags, and the answers given. GivenAnswers starts as an empty list
 * and can only be replaced from inside the type or a subclass.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using Calvanex.Domain;


namespace Calvanex.Briefing.Domain.Entities
{
	public class BriefingTestResult : Entity<int>, IMaterialResult, IResult, IWorkerContainingEntity
	{
		public BriefingTestResult()
		{
			GivenAnswers = new List<GivenAnswer>();
		}

		public virtual Guid TestUniqueId { get; set; }

		public virtual LoginResult Login { get; set; }

		public virtual Worker Worker { get; set; }

		public virtual string Evidence { get; set; }

		public virtual DateTime ActualDate { get; set; }

		public virtual Briefing Briefing { get; set; }

		public virtual BriefingType BriefingType { get; set; }

		public virtual string UnscheduledBriefingCause { get; set; }

		public virtual int AttemptNumber { get; set; }

		public virtual bool IsPassed { get; set; }

		public virtual bool IsComplete { get; set; }

		public virtual string MaterialsNames { get; set; }

		public virtual IList<GivenAnswer> GivenAnswers { get; protected set; }

		public override string ToString()
		{
			// Uses AlternativeName when it holds non-whitespace text, otherwise Name. Briefing
			// must not be null.
			return string.IsNullOrWhiteSpace(Briefing.AlternativeName) ? Briefing.Name : Briefing.AlternativeName;
		}
	}
}
