/*
 * Holds a list of workers together with a LoginDate. The list starts empty.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
	public class WorkersGroup : Entity<int>
	{
		public WorkersGroup()
		{
			Workers = new List<Worker>();
		}

		public virtual IList<Worker> Workers { get; protected set; }

		public virtual DateTime LoginDate { get; set; }
	}
}
