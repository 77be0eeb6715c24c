/*
 * Flat row model joining one worker with one passed material, carrying the profession,
 * subdivision, evidence and name fields a listing shows. The pass date is fixed at construction
 * and is exposed only as formatted text.
 */
using Calvanex.Briefing.Domain.NotPersisted;
using System;

namespace Calvanex.Briefing.UI
{
	public class MaterialModel
	{
		private DateTime _datePassed;

		/// <summary>
		/// Both attached-name lists start as empty strings rather than null.
		/// </summary>
		public string AttachedInstructionsNames { get; set; } = string.Empty;
		public string AttachedBriefingsNames { get; set; } = string.Empty;

		public MaterialModel(DateTime datePassed)
		{
			_datePassed = datePassed;
		}

		public int WorkerId { get; set; }
		public int BirthYear { get; set; }
		public string BirthDate { get; set; }
		public string Number { get; set; }
		public string PrimaryProfession { get; set; }
		public string Subdivision { get; set; }
		public int MaterialId { get; set; }
		public string WorkerFullName { get; set; }
		public int OrderInSubdivisionsStructure { get; set; }
		public MaterialType MaterialType { get; set; }
		public string MaterialName { get; set; }
		public string AlternativeMaterialName { get; set; }
		public string LoginEvidence { get; set; }
		public string MaterialEvidence { get; set; }
		public string DatePassed
		{
			// ToShortDateString follows the current thread culture, so the text differs by locale
			// and the time of day is dropped.
			get { return _datePassed.ToShortDateString(); }
		}
		public bool IsProfessionAssociatedBriefing { get; set; }
	}
}
