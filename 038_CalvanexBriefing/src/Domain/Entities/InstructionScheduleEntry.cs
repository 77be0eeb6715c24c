/*
 * Links a worker to an instruction together with a NextDate for it.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	public class InstructionScheduleEntry : Entity<int>, IScheduleEntry<Instruction>
	{
		public virtual Worker Worker { get; set; }

		public virtual Instruction Material { get; set; }

		public virtual DateTime NextDate { get; set; }
	}
}
