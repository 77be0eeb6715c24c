/*
 * Row data pairing a worker and material with an optional last-passed date and a required next
 * date.
 */
using System;

namespace Calvanex.Reporting
{
	public class SchedulePartition
	{
		public string WorkerFullName { get; set; }
		public string WorkerProfession { get; set; }
		public DateTime? LastPassed { get; set; }
		public DateTime NextDate { get; set; }
		public string MaterialName { get; set; }
	}
}
