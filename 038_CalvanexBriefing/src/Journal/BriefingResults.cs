/*
 * Holds one briefing result row: the worker, material, date, cause and profession, plus the names
 * of attached briefings and instructions parsed from a serialized string.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Journal
{
	public class BriefingResults
	{
		public BriefingResults(string attachedMaterials)
		{
			if (!string.IsNullOrWhiteSpace(attachedMaterials))
			{
				// When deserialization returns null, both collections stay null, unlike the
				// blank-input and parameterless paths, which give empty lists.
				var materials = AttachedMaterials.Deserialize(attachedMaterials);
				if (materials != null)
				{
					AttachedBriefings = materials.BriefingsNames;
					AttachedInstructions = materials.InstructionsNames;
				}
			}
			else
			{
				AttachedInstructions = new List<string>();
				AttachedBriefings = new List<string>();
			}
		}

		public BriefingResults()
		{
			AttachedInstructions = new List<string>();
			AttachedBriefings = new List<string>();
		}

		public Worker Worker { get; set; }

		public string MaterialName { get; set; }

		public System.DateTime ActualDate { get; set; }

		public string UnscheduledBriefingCause { get; set; }

		public string MaterialType { get; set; }

		public string ProfessionName { get; set; }

		public ICollection<string> AttachedBriefings { get; set; }

		public ICollection<string> AttachedInstructions { get; set; }
	}
}
