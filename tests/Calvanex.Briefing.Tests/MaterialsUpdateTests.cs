/*
 * Builds an instruction package and a briefing package with the program's own services, drops them
 * into the update folders and runs the module's materials update. It then checks the database rows
 * and the installed instruction file. The instruction comes from an in-memory Word document whose
 * heading styles should give it a two-level item tree. The briefing comes from a Word file plus a
 * questions XML whose help texts carry the instruction's number. The test also stores a
 * configuration flag before the update and expects the job status flag set afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Briefing.Domain.Repositories.Params;
using Calvanex.Briefing.Instructions;
using Calvanex.Configuration;
using Calvanex.Courses.Security;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using BriefingEntity = Calvanex.Briefing.Domain.Entities.Briefing;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// Materials made as the program makes them (an instruction from a Word document by
    /// EipInstructionService, .eip; a briefing from a Word document and its questions by
    /// EbpBriefingService, .ebp), put in the update folder and installed by the module's materials
    /// update, as the executing module (the question writer reaches the loader through it).
    /// </summary>
    [Collection("executing briefing module")]
    public class MaterialsUpdateTests
    {
        private readonly BriefingModule _module;
        private readonly string _name;

        public MaterialsUpdateTests(ExecutingBriefingModule fixture)
        {
            _module = fixture.Module;
            // Eight hex characters of a new GUID keep each run's instruction number, file names
            // and briefing name distinct in the shared installation and database.
            _name = Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Creates a Word document in memory with two paragraph styles: Heading1 at outline level 0
        /// and Heading2 at outline level 1. Disposing the WordprocessingDocument writes the package
        /// into the stream. The stream is returned open, and the caller disposes it.
        /// </summary>
        private static MemoryStream WordDocument(params Paragraph[] paragraphs)
        {
            var stream = new MemoryStream();
            using (var doc = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(
                    new Style(new StyleName { Val = "heading 1" }, new StyleParagraphProperties(new OutlineLevel { Val = 0 })) { StyleId = "Heading1", Type = StyleValues.Paragraph },
                    new Style(new StyleName { Val = "heading 2" }, new StyleParagraphProperties(new OutlineLevel { Val = 1 })) { StyleId = "Heading2", Type = StyleValues.Paragraph });
                main.Document = new Document(new Body(paragraphs));
            }
            return stream;
        }

        /// <summary>
        /// Makes a single-run paragraph, tagged with the style id when one is given, so headings
        /// and body text differ only by that id.
        /// </summary>
        private static Paragraph P(string text, string style = null)
        {
            var paragraph = new Paragraph();
            if (style != null)
                paragraph.Append(new ParagraphProperties(new ParagraphStyleId { Val = style }));
            paragraph.Append(new Run(new Text(text)));
            return paragraph;
        }

        /// <summary>
        /// The XML namespace of every element in the questions file.
        /// </summary>
        private const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44";

        /// <summary>
        /// Lays out one theme with two questions. The caption names the briefing, and each
        /// question's help text is the instruction code followed by ", 1".
        /// </summary>
        private static string Questions(string caption, string instructionCode)
        {
            return "<my:myFields xmlns:my=\"" + My + "\"><my:curs>" + caption + "</my:curs><my:temicursov><my:temacursa>" +
                "<my:tktext>Exits</my:tktext><my:tkabout>Exits</my:tkabout><my:questions>" +
                Question("Where do you go when the alarm sounds?", "To the nearest exit", "To the lift", instructionCode + ", 1") +
                Question("Who may block an exit?", "Nobody", "The shift leader", instructionCode + ", 1") +
                "</my:questions></my:temacursa></my:temicursov></my:myFields>";
        }

        /// <summary>
        /// Each question gets the right answer first and the wrong one second, each with its status
        /// text, then the help text.
        /// </summary>
        private static string Question(string text, string right, string wrong, string help)
        {
            return "<my:question><my:qtext>" + text + "</my:qtext>" +
                "<my:answer><my:atext>" + right + "</my:atext><my:astatus>Правильный ответ</my:astatus></my:answer>" +
                "<my:answer><my:atext>" + wrong + "</my:atext><my:astatus>Неправильный ответ</my:astatus></my:answer>" +
                "<my:qhelp>" + help + "</my:qhelp></my:question>";
        }

        [Fact]
        public void InstructionAndBriefing_MadeFromDocuments_AreInstalled_AndTheBriefingsQuestionsGoToTheInstruction()
        {
            // The base configuration is read bypassing the cache, JobFromUIStart is set and
            // stored, and the session manager is released before the update runs. The end of the
            // test reads the configuration uncached again to see JobStatus.
            var database = (BriefingModuleDatabaseContext)_module.Database;
            var settings = Config.GetWithoutCache<BaseConfiguration>(database.GetSessionManager());
            settings.JobFromUIStart = true;
            Config.Set(settings, database.GetSessionManager());
            database.GetSessionManager().Release();

            // The installed instruction is found later by this number.
            var number = "IOT-" + _name;
            Directory.CreateDirectory(BriefingPaths.UpdateInstructions);
            var package = Path.Combine(BriefingPaths.UpdateInstructions, "iot-" + _name + ".eip");
            using (var docx = WordDocument(P("General", "Heading1"), P("Exits", "Heading2"), P("Keep the exits clear.")))
            {
                // The third argument carries number and name separated by a bar. The returned info
                // takes the part after the bar, Fire safety, as the name, and the database row
                // later carries the part before it as Number.
                var info = new EipInstructionService(new NoEncryptionCryptoService()).Create(docx, package, number + "|Fire safety", true);
                Assert.Equal("Fire safety", info.Name);
            }

            Directory.CreateDirectory(BriefingPaths.UpdateBriefings);
            var briefingDocx = Path.Combine(Installation.Root, _name + ".docx");
            var questionsXml = Path.Combine(Installation.Root, _name + ".xml");
            using (var docx = WordDocument(P("Primary fire briefing", "Heading1"), P("Read the plan of exits.")))
                File.WriteAllBytes(briefingDocx, docx.ToArray());
            // The caption starts with a "1. " numbering prefix, and the briefing is later found by
            // the caption without it.
            File.WriteAllText(questionsXml, Questions("1. Primary fire briefing " + _name, number));
            // The profession name, the 2 and the 90 reappear after the update. They become the
            // briefing's only profession, its questions per ticket and the period on its
            // profession reference.
            new EbpBriefingService(new NoEncryptionCryptoService()).Create(briefingDocx, questionsXml, "Welder " + _name, 2, 90,
                Path.Combine(BriefingPaths.UpdateBriefings, "fire-" + _name + ".ebp"));

            // Installs the packages from both update folders in one call.
            _module.GetUpdater().Update();

            using (database.UnitOfWorkFactory.CreateRead())
            {
                var instruction = database.RepositoryFactory.CreateFor<Instruction, int>().Single(i => i.Number == number);
                Assert.Equal("Fire safety", instruction.Name);
                Assert.True(instruction.IsLocked);
                Assert.True(instruction.IsActive);
                // Loading the installed file back exposes its text, the two questions taken from
                // the briefing's help texts and the item tree built from the heading styles.
                using (var facade = new EipInstructionLoader().Load(instruction.Path))
                using (var text = new StreamReader(facade.GetWholeText()))
                {
                    Assert.Equal("Fire safety", facade.MaterialInfo.Name);
                    Assert.Contains("Keep the exits clear.", text.ReadToEnd());
                    Assert.Equal(2, facade.Questions.Count());
                    // The Heading1 paragraph is the only top-level item, and the Heading2
                    // paragraph is its only child.
                    var general = facade.Items.Single();
                    Assert.Null(general.Parent);
                    Assert.Equal(general.Id, general.Items.Single().Parent.Id);
                }
                Assert.Equal(2, instruction.QuestionsCount);

                var briefing = database.RepositoryFactory.CreateFor<BriefingEntity, int>().Single(b => b.Name == "Primary fire briefing " + _name);
                Assert.True(briefing.IsLocked);
                Assert.Equal(2, briefing.QuestionsInTicket);
                Assert.Equal(new[] { "Welder " + _name }, briefing.Professions.Select(p => p.Name).ToArray());
                // The period is stored on the profession-briefing reference, which is read through
                // a disconnected repository on the module's session manager.
                var reference = new DisconnectedProfessionBriefingReferecneRepository(new NativeDbConnectionBasedOnExternalSessionManager(database.GetSessionManager()))
                    .GetAll(new ProfessionBriefingReferenceParams { BriefingId = briefing.Id }).Single();
                Assert.Equal(90, reference.Period);
            }
            // Both update folders are expected gone once their packages are installed.
            Assert.False(Directory.Exists(BriefingPaths.UpdateInstructions));
            Assert.False(Directory.Exists(BriefingPaths.UpdateBriefings));
            settings = Config.GetWithoutCache<BaseConfiguration>(database.GetSessionManager());
            Assert.True(settings.JobStatus);
        }
    }
}
