/*
 * Runs the briefing journal end to end and compares the rendered text with the expected layout.
 * Test results go to the journal generator with a page size of two. The output is rendered through
 * a small text-only XSLT that each test writes into the journals folder. The template prints the
 * date range, then either the page chunks with running row indexes or one block per worker with
 * indexes restarting. One string therefore shows both the row order and the paging the generator
 * chose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Journal;
using Xunit;
using BriefingEntity = Calvanex.Briefing.Domain.Entities.Briefing;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The briefing journal: workers' briefing results laid out by the journal generator and
    /// rendered through a journal template (XSLT) of the installation's journals folder, the
    /// module executing (the journal reads the department from its configuration).
    /// </summary>
    [Collection("executing briefing module")]
    public class JournalTests
    {
        /// <summary>
        /// Emits plain text: the two date parameters joined by two dots, then each chunk in
        /// brackets listing index, full name and briefing name per row, then each worker in
        /// brackets with its numbered briefings.
        /// </summary>
        private const string Template = @"<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output method=""text"" />
  <xsl:param name=""min-date"" />
  <xsl:param name=""max-date"" />
  <xsl:template match=""/"">
    <xsl:value-of select=""$min-date"" />..<xsl:value-of select=""$max-date"" />
    <xsl:for-each select=""flattened-workers/chunk"">[<xsl:for-each select=""flattened-worker""><xsl:value-of select=""@index"" />:<xsl:value-of select=""@full-name"" />:<xsl:value-of select=""@name"" />;</xsl:for-each>]</xsl:for-each>
    <xsl:for-each select=""workers/worker"">[<xsl:value-of select=""@full-name"" />:<xsl:for-each select=""briefing""><xsl:value-of select=""@index"" />:<xsl:value-of select=""@name"" />;</xsl:for-each>]</xsl:for-each>
  </xsl:template>
</xsl:stylesheet>";

        /// <summary>
        /// Builds a primary briefing result for one worker. Only the briefing name and the actual
        /// date vary between rows.
        /// </summary>
        private static BriefingTestResult Result(Worker worker, string briefing, DateTime date)
        {
            return new BriefingTestResult { Worker = worker, Briefing = new BriefingEntity { Name = briefing }, ActualDate = date, BriefingType = BriefingType.Primary };
        }

        /// <summary>
        /// Runs the generator into memory with ascending sorting, no advert or exam results, no
        /// instruction results unless passed, and at most two briefing rows per page. That page
        /// size is what splits three rows into chunks of two and one.
        /// </summary>
        private static string Generate(ICollection<BriefingTestResult> results, bool everyWorkerOnNewPage, bool groupProfessions = true, List<InstructionResult> instructionResults = null)
        {
            var generator = new JournalGenerator(new JournalGeneratorData
            {
                JournalFileName = "test-journal.xslt",
                BriefingTestResults = results,
                AdvertResults = new List<AdvertResult>(),
                InstructionResults = instructionResults ?? new List<InstructionResult>(),
                ExamResults = new List<ExamResult>(),
                MaxBriefingResultsPerPage = 2,
                IsEveryWorkerOnNewPage = everyWorkerOnNewPage,
                SortingDirection = SortingDirection.Ascending,
                GroupProfessions = groupProfessions
            });
            using (var output = new MemoryStream())
            {
                generator.GenerateToStream(output);
                // The UTF-8 bytes may begin with a byte order mark, which GetString keeps as a
                // character. Trimming it, along with surrounding spaces and line breaks, leaves
                // only the rendered content.
                return Encoding.UTF8.GetString(output.ToArray()).Trim('\uFEFF', ' ', '\r', '\n');
            }
        }

        [Fact]
        public void Journal_ListsTheResultsByWorker_InPagesOfTheGivenSize()
        {
            Installation.Ensure();
            // Each test writes the template itself, so it can run alone.
            File.WriteAllText(Path.Combine(BriefingPaths.Journals, "test-journal.xslt"), Template);
            var borisov = new Worker { SecondName = "Borisov", Name = "Boris" };
            var antonov = new Worker { SecondName = "Antonov", Name = "Anton" };
            var first = new DateTime(2026, 2, 1);
            var results = new List<BriefingTestResult>
            {
                Result(borisov, "Primary", first),
                Result(antonov, "Repeated", first.AddDays(30)),
                Result(antonov, "Primary", first.AddDays(1)),
            };
            // The period runs from the earliest to the latest actual date: the first day to thirty
            // days later.
            var period = first.ToShortDateString() + ".." + first.AddDays(30).ToShortDateString();

            // Flat layout: rows sort by full name, Antonov before Borisov. Within a worker they
            // sort by date, so the day-two Primary comes before the day-thirty Repeated. Indexes 1
            // to 3 run across both pages, which hold two rows and one.
            Assert.Equal(period + "[1:Antonov Anton:Primary;2:Antonov Anton:Repeated;][3:Borisov Boris:Primary;]", Generate(results, false));
            // With every worker on a new page, the flat chunks give way to one block per worker,
            // and the index restarts at 1 for Borisov.
            Assert.Equal(period + "[Antonov Anton:1:Primary;2:Repeated;][Borisov Boris:1:Primary;]", Generate(results, true));
        }

        [Fact]
        public void Journal_ByProfession_KeepsAWorkerWithoutProfessions_AndDatesItsInstructions()
        {
            Installation.Ensure();
            File.WriteAllText(Path.Combine(BriefingPaths.Journals, "test-journal.xslt"), Template);
            var petrov = new Worker { SecondName = "Petrov", Name = "Petr" };
            var first = new DateTime(2026, 3, 1);
            // The instruction is dated five days after the briefing, so it should move the end of
            // the period.
            var instructions = new List<InstructionResult>
            {
                new InstructionResult { Worker = petrov, Instruction = new Instruction { Name = "Fire safety" }, ActualDate = first.AddDays(5) }
            };

            // The instruction row follows the briefing row for the same worker, and its date
            // becomes the period's end, although the worker has no professions set.
            Assert.Equal(first.ToShortDateString() + ".." + first.AddDays(5).ToShortDateString() + "[1:Petrov Petr:Primary;2:Petrov Petr:Fire safety;]",
                Generate(new List<BriefingTestResult> { Result(petrov, "Primary", first) }, false, false, instructions));
        }
    }
}
