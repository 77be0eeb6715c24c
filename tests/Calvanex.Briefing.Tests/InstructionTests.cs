using System;
using System.IO;
using System.Linq;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Instructions;
using Calvanex.Configuration;
using Calvanex.Courses.Security;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// An instruction made from a Word document (EipInstructionService packs it as an .eip
    /// package), put in the update folder and installed by the module's materials update on a
    /// node (and schema) of the test's own.
    /// </summary>
    public class InstructionTests : IDisposable
    {
        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "i" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly BriefingModule _module;
        private readonly string _schema;

        public InstructionTests()
        {
            Installation.Ensure();
            _module = (BriefingModule)new BriefingModuleFactory().CreateModule(_node, typeof(InstructionTests).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            _schema = _module.Context.Name + "." + _node.Name;
        }

        private static MemoryStream WordDocument(params Paragraph[] paragraphs)
        {
            var stream = new MemoryStream();
            using (var doc = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(
                    new Style(new StyleName { Val = "heading 1" }, new StyleParagraphProperties(new OutlineLevel { Val = 0 })) { StyleId = "Heading1", Type = StyleValues.Paragraph });
                main.Document = new Document(new Body(paragraphs));
            }
            return stream;
        }

        private static Paragraph P(string text, string style = null)
        {
            var paragraph = new Paragraph();
            if (style != null)
                paragraph.Append(new ParagraphProperties(new ParagraphStyleId { Val = style }));
            paragraph.Append(new Run(new Text(text)));
            return paragraph;
        }

        [Fact]
        public void Instruction_MadeFromAWordDocument_IsInstalledByTheMaterialsUpdate()
        {
            var database = (BriefingModuleDatabaseContext)_module.Database;
            new SchemaExport(database.GetConfiguration()).Create(false, true);
            database.GetSchemaInitializer().InitializeBeforeNodeCreated(_node, "ru-RU", database.GetSessionManager(), database.UnitOfWorkFactory, database.RepositoryFactory);
            var settings = Config.GetWithoutCache<BaseConfiguration>(database.GetSessionManager());
            settings.JobFromUIStart = true;
            Config.Set(settings, database.GetSessionManager());
            database.GetSessionManager().Release();

            Directory.CreateDirectory(BriefingPaths.UpdateInstructions);
            var package = Path.Combine(BriefingPaths.UpdateInstructions, "iot-" + _node.Name + ".eip");
            using (var docx = WordDocument(P("General", "Heading1"), P("Keep the exits clear.")))
            {
                var info = new EipInstructionService(new NoEncryptionCryptoService()).Create(docx, package, "IOT-" + _node.Name + "|Fire safety", true);
                Assert.Equal("Fire safety", info.Name);
            }

            _module.GetUpdater().Update();

            using (database.UnitOfWorkFactory.CreateRead())
            {
                var instruction = database.RepositoryFactory.CreateFor<Instruction, int>().Single(i => i.Number == "IOT-" + _node.Name);
                Assert.Equal("Fire safety", instruction.Name);
                Assert.True(instruction.IsLocked);
                Assert.True(instruction.IsActive);
                using (var facade = new EipInstructionLoader().Load(instruction.Path))
                using (var text = new StreamReader(facade.GetWholeText()))
                {
                    Assert.Equal("Fire safety", facade.MaterialInfo.Name);
                    Assert.Contains("Keep the exits clear.", text.ReadToEnd());
                }
            }
            Assert.False(Directory.Exists(BriefingPaths.UpdateInstructions));
            settings = Config.GetWithoutCache<BaseConfiguration>(database.GetSessionManager());
            Assert.True(settings.JobStatus);
        }

        public void Dispose()
        {
            ((ISessionManagerProvider)_module.Database).GetSessionManager().Release();
            Installation.DropSchema(_schema);
        }
    }
}
