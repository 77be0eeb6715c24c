/*
 * Carries the settings for generating a journal: four collections of results, an optional per-page
 * limit, whether each worker starts a new page, the journal file name, sort direction, instructor,
 * subdivision and two profession options. It has no logic of its own.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Journal
{
	public class JournalGeneratorData
	{
		public ICollection<BriefingTestResult> BriefingTestResults { get; set; }

		public ICollection<AdvertResult> AdvertResults { get; set; }

		public ICollection<InstructionResult> InstructionResults { get; set; }

		public ICollection<ExamResult> ExamResults { get; set; }

		public int? MaxBriefingResultsPerPage { get; set; }

		public bool IsEveryWorkerOnNewPage { get; set; }

		public string JournalFileName { get; set; }

		public SortingDirection SortingDirection { get; set; }

		public Instructor Instructor { get; set; }

		public Subdivision Subdivision { get; set; }

		public bool GroupProfessions { get; set; }

		public bool OnlyMainProfession { get; set; }
	}
}
