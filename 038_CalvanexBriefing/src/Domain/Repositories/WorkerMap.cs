/*
 * Plain data holders for worker lookups: a Guid-keyed map and int-keyed profile sync details,
 * optional worker list filters, and per-profile sync info that lists the worker Guids in each
 * profile.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Repositories
{
	public class WorkerMap
	{
		public Dictionary<Guid, KeyValuePair<int, Tuple<string, int, string, int, string>>> Map { get; set; }

		public Dictionary<int, ProfilesSyncInfo> Profiles { get; set; }
	}

	public class WorkerFilter
	{
		public List<int> WorkerIds { get; set; }

		public string WorkerFullName { get; set; }
		public int? ProfessionId { get; set; }
		public int[] Upcomming { get; set; }
		public int? Overdue { get; set; }
		public int[] SubdivisionsIds { get; set; }
		public int[] WorkShiftsIds { get; set; }
	}

	public class ProfilesSyncInfo
	{
		public int ProfileId { get; set; }

		public int SyncProfileId { get; set; }

		public string Name { get; set; }

		public List<Guid> Workers { get; set; }
	}
}
