/*
 * Records that a worker went through an instruction, with the login, evidence and date.
 */
using System;

using JALNOTIX.Core.Data;


namespace Calvanex.Briefing.Domain.Entities
{
	public class InstructionResult : Entity<int>, IMaterialResult, IResult, IWorkerContainingEntity
	{
		public virtual Instruction Instruction { get; set; }

		public virtual Worker Worker { get; set; }

		public virtual LoginResult Login { get; set; }

		public virtual string Evidence { get; set; }

		public virtual DateTime ActualDate { get; set; }

		public override string ToString()
		{
			// Requires Instruction to be set, or this throws.
			return Instruction.Name;
		}
	}
}
