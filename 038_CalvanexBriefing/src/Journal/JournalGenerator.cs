/*
 * Builds the XML source and XSLT parameters for a briefing journal report from four kinds of
 * results: briefing tests, adverts, extra instructions and exams. The constructor hands the
 * journal file name to the base generator and copies every option from JournalGeneratorData. The
 * class overrides the base generator's hooks for the reports directory, the XSLT arguments and the
 * document. GetDocument maps every result to a common BriefingResults row and gives each row a
 * profession label. It then sorts and numbers the rows, splits them into pages, and emits either
 * one element per worker page or a flat chunked list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Xsl;
using Calvanex.Briefing.Domain.Entities;
using System.Collections;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Extensions;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;

namespace Calvanex.Briefing.Journal
{
    public class JournalGenerator : BaseReportGenerator
    {
		private readonly ICollection<BriefingTestResult> _briefingTestResults;
		private readonly ICollection<AdvertResult> _advertResults;
		private readonly ICollection<InstructionResult> _instructionResults;
		private readonly ICollection<ExamResult> _examResults;
		/// <summary>
		/// A null or non-positive value means no page limit; GetDocument turns it into
		/// int.MaxValue.
		/// </summary>
		private readonly int? _maxBriefingResultsPerPage;
		/// <summary>
		/// When true, GetDocument groups rows by worker under a workers root; otherwise it emits a
		/// flattened-workers list.
		/// </summary>
		private readonly bool _isEveryWorkerOnNewPage;
		private readonly Instructor _instructor;
		private readonly Subdivision _subdivision;
		/// <summary>
		/// Ascending orders by worker name first. Any other value orders by date first.
		/// </summary>
		private readonly SortingDirection _sortingDirection;
		/// <summary>
		/// GroupProfessions and OnlyMainProfession both give one row per result; clearing both
		/// gives one row per result and profession.
		/// </summary>
		private readonly bool _groupProfessions;
		private readonly bool _onlyMainProfession;

		public JournalGenerator(JournalGeneratorData journalGeneratorData) 
            : base(journalGeneratorData.JournalFileName)
		{
			_briefingTestResults = journalGeneratorData.BriefingTestResults;
			_advertResults = journalGeneratorData.AdvertResults;
			_instructionResults = journalGeneratorData.InstructionResults;
			_examResults = journalGeneratorData.ExamResults;
			_maxBriefingResultsPerPage = journalGeneratorData.MaxBriefingResultsPerPage;
			_instructor = journalGeneratorData.Instructor;
			_subdivision = journalGeneratorData.Subdivision;
            _isEveryWorkerOnNewPage = journalGeneratorData.IsEveryWorkerOnNewPage;
            _sortingDirection = journalGeneratorData.SortingDirection;
			_groupProfessions = journalGeneratorData.GroupProfessions;
		    _onlyMainProfession = journalGeneratorData.OnlyMainProfession;
		}

		protected override string GetReportsDirectoryName()
		{
			return BriefingPaths.Journals;
		}

		protected override XsltArgumentList GetXsltArguments()
		{
			var xsltArgument = new XsltArgumentList();
			// Convert.ToString returns an empty string for null, so the instructor and subdivision
			// parameters are always added.
			xsltArgument.AddParam("instructor", "", Convert.ToString(_instructor));
			xsltArgument.AddParam("subdivision", "", Convert.ToString(_subdivision));
			// The department falls back to an empty string when the configuration leaves it null.
			xsltArgument.AddParam("dept", "", Config.Get<CalvanexConfiguration>(null).Department ?? "");

			// Union drops repeated dates, which does not change the minimum or maximum; the list
			// is used only for those two bounds.
			var dates =
				_briefingTestResults.Select(e => e.ActualDate).Union(_advertResults.Select(e => e.ActualDate))
					.Union(_instructionResults.Select(e => e.ActualDate)).Union(_examResults.Select(e => e.ActualDate)).ToList();
			// With no results at all, min-date and max-date are left out and the template receives
			// only the three header parameters.
			if (!dates.Any()) return xsltArgument;
			xsltArgument.AddParam("min-date", "", dates.Min().ToShortDateString());
			xsltArgument.AddParam("max-date", "", dates.Max().ToShortDateString());

			return xsltArgument;
		}

		protected override XDocument GetDocument()
		{
			// For example, a setting of 0 or null becomes int.MaxValue, which is the size passed
			// to every ChunkBy call below.
			var maxBriefingResultsPerPage = 
				_maxBriefingResultsPerPage.HasValue && _maxBriefingResultsPerPage.Value > 0
					? _maxBriefingResultsPerPage.Value
					: int.MaxValue;
			// Briefing test rows get the test's material names through the constructor. A blank or
			// whitespace-only unscheduled cause becomes an empty string, and the type label comes
			// from GetBriefingMaterialTypeLabel.
			var briefingTestResults = 
				_briefingTestResults.Select(x => new BriefingResults(x.MaterialsNames)
				{
					Worker = x.Worker, 
					MaterialName = x.Briefing.Name, 
					ActualDate = x.ActualDate, 
					UnscheduledBriefingCause =
						!string.IsNullOrWhiteSpace(x.UnscheduledBriefingCause) ? x.UnscheduledBriefingCause : "",
					MaterialType = GetBriefingMaterialTypeLabel(x.BriefingType)
				})
				.ToList();
			// Advert rows never carry a cause. A Document advert is labelled as an administrative
			// document, and any other advert type is labelled as an incident.
			var advertResults = _advertResults.Select(x => new BriefingResults
			{
				Worker = x.Worker, 
				MaterialName = x.Advert.Name, 
				ActualDate = x.ActualDate,
				UnscheduledBriefingCause = "", 
				MaterialType = x.Advert.Type == AdvertType.Document ? "Распорядительный документ" : "Происшествие"
			}).ToList();
			var instructionResults = _instructionResults.Select(e => new BriefingResults
			{
				Worker = e.Worker,
				MaterialName = e.Instruction.Name,
				ActualDate = e.ActualDate, 
				UnscheduledBriefingCause = "", 
				MaterialType = "Дополнительная инструкция"
			}).ToList();
			// Exam rows copy the cause and type label exactly as the exam result holds them.
			var examresults = _examResults.Select(e => new BriefingResults
			{
				Worker = e.Worker,
				MaterialName = e.MaterialName,
				ActualDate = e.ActualDate,
				UnscheduledBriefingCause = e.UnscheduledBriefingCause,
				MaterialType = e.MaterialType
			}).ToList();

			// The four lists were materialized with ToList, so Union yields the same objects on
			// every enumeration and the ProfessionName set in the loop below is kept for the later
			// sorting.
			var unsortedResults =
				briefingTestResults.Union(instructionResults).Union(advertResults).Union(examresults);

			// In this branch each row shows either the primary profession or all professions as
			// one string. Otherwise each row is copied once per worker profession, so a worker
			// with two professions yields two rows. DefaultIfEmpty keeps a worker with no
			// professions as a single row with an empty profession.
			if (_groupProfessions || _onlyMainProfession)
			{
			    foreach (BriefingResults result in unsortedResults)
			    {
			        result.ProfessionName = _onlyMainProfession ? result.Worker.GetPrimaryProfessionAsString() : result.Worker.GetAllProfessionsAsString();
			    }
			}
            else unsortedResults = unsortedResults.SelectMany(r => r.Worker.Professions.DefaultIfEmpty(), (r, pr) => new BriefingResults()
            {
                Worker = r.Worker,
                MaterialName = r.MaterialName,
                ActualDate = r.ActualDate,
                UnscheduledBriefingCause = r.UnscheduledBriefingCause,
                MaterialType = r.MaterialType,
                ProfessionName = pr != null ? pr.Profession.Name : "",
                AttachedBriefings = r.AttachedBriefings,
                AttachedInstructions = r.AttachedInstructions
            });

			// Per-worker layout: row indices restart at 1 for each worker. Each chunk of a
			// worker's rows becomes its own worker element, repeating the name, birth year and
			// full profession list.
			if (_isEveryWorkerOnNewPage)
			{
				// Ascending groups by worker, orders groups by second name, name and third name,
				// and orders rows within a worker by date then profession. Otherwise rows are
				// sorted by date before grouping, so workers appear in the order of their earliest
				// date. Birth year shows the full birth date as dd.MM.yyyy when it is set,
				// otherwise BirthYear.
				var documentWorkers = 
				    _sortingDirection == SortingDirection.Ascending
                        ? unsortedResults.GroupBy(r => r.Worker)
                              .OrderBy(g => g.Key.SecondName)
                              .ThenBy(g => g.Key.Name)
                              .ThenBy(g => g.Key.ThirdName)
						      .Select(g => g.OrderBy(b => b.ActualDate)
						      .ThenBy(b => b.ProfessionName)
						      .Select((e, i) => new { Index = i + 1, Entity = e })
						      .ToList()
						      .ChunkBy(maxBriefingResultsPerPage)
						      .Select(bs =>
							      new XElement(
								      "worker",
								      new XAttribute("full-name", g.Key), 
								      new XAttribute("birth-year", g.Key.BirthDate?.ToString("dd.MM.yyyy") ?? g.Key.BirthYear.ToString()),
								      new XAttribute("professions", g.Key.GetAllProfessionsAsString()),
								      bs.Select(b =>
									      new XElement(
										      "briefing", 
										      new XAttribute("actual-date", b.Entity.ActualDate.ToShortDateString()), 
										      new XAttribute("index", b.Index), 
										      new XAttribute("cause", b.Entity.UnscheduledBriefingCause),
										      new XAttribute("name", b.Entity.MaterialName), 
										      new XAttribute("type", b.Entity.MaterialType), 
										      new XAttribute("profession", b.Entity.ProfessionName), 
										      b.Entity.AttachedBriefings.Select(ab => new XElement("attachedbriefings", new XAttribute("bname", ab))), 
										      b.Entity.AttachedInstructions.Select(ai => new XElement("attachedinstructions", new XAttribute("iname", ai)))
									      )
								      )
							      )
						      ))
                        : unsortedResults.OrderBy(e => e.ActualDate)
                              .GroupBy(e => e.Worker)
						      .Select(g => g.Select((e, i) => new { Index = i + 1, Entity = e })
						      .ToList()
						      .ChunkBy(maxBriefingResultsPerPage)
						      .Select(bs =>
							      new XElement(
								      "worker",
								      new XAttribute("full-name", g.Key), 
								      new XAttribute("birth-year", g.Key.BirthDate?.ToString("dd.MM.yyyy") ?? g.Key.BirthYear.ToString()),
								      new XAttribute("professions", g.Key.GetAllProfessionsAsString()),
								      bs.Select(b =>
									      new XElement(
										      "briefing", 
										      new XAttribute("actual-date", b.Entity.ActualDate.ToShortDateString()), 
										      new XAttribute("index", b.Index), 
										      new XAttribute("cause", b.Entity.UnscheduledBriefingCause),
										      new XAttribute("name", b.Entity.MaterialName), 
										      new XAttribute("type", b.Entity.MaterialType), 
										      new XAttribute("profession", b.Entity.ProfessionName ?? ""), 
										      b.Entity.AttachedBriefings.Select(ab => new XElement("attachedbriefings", new XAttribute("bname", ab))), 
										      b.Entity.AttachedInstructions.Select(ai => new XElement("attachedinstructions", new XAttribute("iname", ai)))
									      )
								      )
							      )
						      ));

                // Every chunk of every worker becomes a direct child of the workers root.
                return new XDocument(
                    new XElement("workers", documentWorkers)
                );
            }
			// Flat layout: ascending orders by worker name, then date, then profession. Otherwise
			// date comes first, then worker name, then profession.
			var flattenResults = 
			    _sortingDirection == SortingDirection.Ascending
                    ? unsortedResults.OrderBy(e => e.Worker.SecondName)
                                     .ThenBy(e => e.Worker.Name)
                                     .ThenBy(e => e.Worker.ThirdName)
                                     .ThenBy(e => e.ActualDate)
                                     .ThenBy(e => e.ProfessionName)
			        : unsortedResults.OrderBy(e => e.ActualDate)
			                         .ThenBy(e => e.Worker.SecondName)
			                         .ThenBy(e => e.Worker.Name)
			                         .ThenBy(e => e.Worker.ThirdName)
			                         .ThenBy(e => e.ProfessionName);

		    // Indices run continuously from 1 across the whole list and do not restart per chunk.
		    // The professions attribute carries the row's own profession label, not the worker's
		    // full list.
		    var documentResults = 
				new XElement(
					"flattened-workers",
					flattenResults.Select((e, i) => new { Index = i + 1, Entity = e }).ToList()
						.ChunkBy(maxBriefingResultsPerPage)
						.Select(c => 
							new XElement(
								"chunk",
								c.Select(e =>
									new XElement(
										"flattened-worker",
										new XAttribute("index", e.Index),
										new XAttribute("full-name", e.Entity.Worker),
										new XAttribute("birth-year", e.Entity.Worker.BirthDate?.ToString("dd.MM.yyyy") ?? e.Entity.Worker.BirthYear.ToString()),
										new XAttribute("professions", e.Entity.ProfessionName),
										new XAttribute("actual-date", e.Entity.ActualDate.ToShortDateString()),
										new XAttribute("cause", e.Entity.UnscheduledBriefingCause),
										new XAttribute("name", e.Entity.MaterialName),
										new XAttribute("type", e.Entity.MaterialType),
										e.Entity.AttachedBriefings.Select(ab => new XElement("attachedbriefings", new XAttribute("bname", ab))),
										e.Entity.AttachedInstructions.Select(ai => new XElement("attachedinstructions", new XAttribute("iname", ai)))
									)
								)
							)
						)
				);

			return new XDocument(documentResults);
		}

		/// <summary>
		/// General maps to the primary label and Repeated to the repeated label. Directed and
		/// DirectedInstructionSet map to the directed label, and any other type falls through to
		/// the unscheduled label.
		/// </summary>
		private static string GetBriefingMaterialTypeLabel(BriefingType type)
		{
			if (type == BriefingType.General || type == BriefingType.Repeated)
				return type == BriefingType.General
					? Calvanex.I18N.Briefing.Journal.PrimaryBriefing
					: Calvanex.I18N.Briefing.Journal.RepeatedBriefing;
			return type == BriefingType.Directed || type == BriefingType.DirectedInstructionSet
				? Calvanex.I18N.Briefing.Journal.DirectedBriefing
				: Calvanex.I18N.Briefing.Journal.UnscheduledBriefing;
		}
	}
}
