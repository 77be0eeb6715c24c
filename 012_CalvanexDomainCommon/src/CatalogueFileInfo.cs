/*
 * Mutable record of a catalogue file's name, optional last update time and update-started flag.
 */
using System;

namespace Calvanex.Domain.Common
{
	public class CatalogueFileInfo
	{
		public string FileName { get; set; }
		public DateTime? LastUpdate { get; set; }

		public bool UpdateStarted { get; set; }
	}
}
