/*
 * Holds one chosen answer id with optional content, linked back to its GivenAnswer.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	public class AnswerReference : Entity<int>
	{
		public virtual int AnswerId { get; set; }
		public virtual string Content { get; set; }

		public virtual GivenAnswer GivenAnswer { get; set; }
	}
}
