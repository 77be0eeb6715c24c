/*
 * Tests the ORL report pipeline end to end. Each test builds a small SpreadsheetML template as a
 * string, parses it into a DOM with OrlParser and runs OrlInterpreter or a ReportEngine provider
 * against an OrlModel. The output workbook is then read back as arrays of cell texts and compared.
 * Every test first calls ReportingModule.Ensure, so the shared executing module and its schema
 * exist before any reporting class runs. The engine tests also write template files into the
 * node's reports folder and insert rows into the cached company table, so they share that state
 * with other tests on the same node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calvanex.Core;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Reporting.Entities;
using Calvanex.Reporting.Orl;
using Xunit;

namespace Calvanex.Reporting.Tests
{
    /// <summary>
    /// Reports written in the ORL report language (SpreadsheetML templates whose cells hold
    /// statements): parsed by OrlParser, run by OrlInterpreter in the executing module, and
    /// served by the report engine from the node's reports folder.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Row, Cell and Data in both the templates and the output sit in this default namespace,
        /// so Rows must qualify every element name with it.
        /// </summary>
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        private static string Template(params string[][] rows)
        {
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:html=\"http://www.w3.org/TR/REC-html40\">\n");
            sb.Append(" <Worksheet ss:Name=\"Report\">\n  <Table>\n");
            foreach (var row in rows)
            {
                sb.Append("   <Row>");
                foreach (var cell in row) sb.Append("<Cell><Data ss:Type=\"String\">" + System.Security.SecurityElement.Escape(cell) + "</Data></Cell>");
                sb.Append("</Row>\n");
            }
            sb.Append("  </Table>\n  <WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\"/>\n </Worksheet>\n</Workbook>\n");
            return sb.ToString();
        }

        /// <summary>
        /// The bytes are UTF-8, which is what XML assumes when the declaration names no encoding.
        /// The result is whatever OrlParser returns, and the parser test expects that to be null
        /// for a root outside SpreadsheetML.
        /// </summary>
        private static OrlDomProvider Parse(string template)
        {
            return new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(template)));
        }

        /// <summary>
        /// Flattens the output into rows of cell texts. A cell without Data becomes an empty
        /// string, and rows whose cells are all empty are dropped. This is why the first test's
        /// five template rows come back as three indexed rows once the two declare rows are left
        /// blank.
        /// </summary>
        private static string[][] Rows(Stream output)
        {
            // Execute leaves the stream at its end, so without the rewind XDocument.Load would
            // find nothing to read.
            output.Position = 0;
            var doc = XDocument.Load(output);
            return doc.Descendants(XName.Get("Row", Ss))
                .Select(r => r.Elements(XName.Get("Cell", Ss)).Select(c => (string)c.Element(XName.Get("Data", Ss)) ?? "").ToArray())
                .Where(r => r.Any(c => c != ""))
                .ToArray();
        }

        /// <summary>
        /// Each name gets a one-element string array. A repeated name overwrites the earlier value.
        /// </summary>
        private static OrlModel Model(params KeyValuePair<string, string>[] values)
        {
            var model = new OrlModel();
            foreach (var v in values) model.Values[v.Key] = new[] { v.Value };
            return model;
        }

        private static KeyValuePair<string, string> Value(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }

        [Fact]
        public void Interpreter_FillsValues_ChoosesBranches_AndRepeatsLoopRows()
        {
            ReportingModule.Ensure();
            var dom = Parse(Template(
                new[] { "[declare(@Title|string|'Untitled'|'Title')]" },
                new[] { "[declare(@Count|int|0|'Count')]" },
                new[] { "Report:", "[value(@Title)]" },
                new[] { "[if(@Count > 2|'many'|'few')]", "[join(' / '|@Title|@Count)]" },
                new[] { "[replace('a'|@Title|'o')]" }));

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(Model(Value("Title", "Annual data"), Value("Count", "5")), output);
            var rows = Rows(output);

            Assert.Equal(new[] { "Report:", "Annual data" }, rows[0]);
            Assert.Equal(new[] { "many", "Annual data / 5" }, rows[1]);
            Assert.Equal(new[] { "Annuol doto" }, rows[2]);

            // The same parsed DOM is reused with a new interpreter and stream, so one DOM serves
            // two executions.
            output = new MemoryStream();
            new OrlInterpreter(dom).Execute(Model(Value("Count", "1")), output);
            rows = Rows(output);
            Assert.Equal(new[] { "Report:", "Untitled" }, rows[0]);
            Assert.Equal("few", rows[1][0]);
        }

        /// <summary>
        /// Each statement here is unacceptable in some way: c has no enclosing loop, the type name
        /// is unknown, end closes nothing, and foreach is never closed. All four are expected to
        /// come out verbatim instead of failing. The last assertion expects Parse to return null
        /// for a root element in another namespace.
        /// </summary>
        [Fact]
        public void Parser_KeepsMalformedStatementsAsText_AndRefusesAnotherDocument()
        {
            ReportingModule.Ensure();
            var dom = Parse(Template(
                new[] { "[value(c.Name)]", "[declare(@X|NoSuchType|'X')]", "[end]", "[foreach(Company)]" }));
            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(new OrlModel(), output);

            Assert.Equal(new[] { "[value(c.Name)]", "[declare(@X|NoSuchType|'X')]", "[end]", "[foreach(Company)]" }, Rows(output)[0]);
            Assert.Null(new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes("<Workbook xmlns=\"urn:other\"/>"))));
        }

        [Fact]
        public void Interpreter_FillsRichTextCells_AndKeepsStatementsWithoutArgumentsAsText()
        {
            ReportingModule.Ensure();
            // Swaps the placeholder RICH cell for a rich-text Data element with the html default
            // namespace and a B child. The search literal must match Template's output exactly, or
            // Replace changes nothing.
            var template = Template(
                new[] { "[declare(@Title|string|'Untitled'|'Title')]" },
                new[] { "RICH", "[value]", "[if]" })
                .Replace("<Cell><Data ss:Type=\"String\">RICH</Data></Cell>",
                    "<Cell><ss:Data ss:Type=\"String\" xmlns=\"http://www.w3.org/TR/REC-html40\">[value(@Title)]<B>!</B>.</ss:Data></Cell>");
            var dom = Parse(template);

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(Model(Value("Title", "Annual data")), output);

            // The string cast in Rows joins all descendant text. The filled value 'Annual data',
            // the bold '!' and the trailing '.' therefore read back as 'Annual data!.'. Bare
            // [value] and [if] have no argument list and stay as text.
            Assert.Equal(new[] { "Annual data!.", "[value]", "[if]" }, Rows(output)[0]);
        }

        [Fact]
        public void ReportEngine_GeneratesTheNodesReport_FromTheCompaniesInTheDatabase()
        {
            ReportingModule.Ensure();
            // A random INN starting with 77 keeps companies inserted by earlier runs on the same
            // schema from matching the filter.
            var inn = "77" + new Random().Next(100000, 999999);
            // @p0 is bound once and used twice, so two companies share the INN and 'East Works'
            // with INN '1' must be filtered out.
            ReportingModule.Execute("INSERT INTO CachedCompanies (Name, INN) VALUES ('North Works', @p0), ('South Works', @p0), ('East Works', '1')", inn);

            // The engine resolves TemplatePath in this node folder; the next test's absent file
            // shows that a name missing there gives no provider.
            var reports = CalvanexPaths.OfNode(ReportingModule.Node.Name).Reports;
            Directory.CreateDirectory(reports);
            File.WriteAllText(Path.Combine(reports, "companies.xml"), Template(
                new[] { "[declare(@Inn|string|''|'INN')]" },
                new[] { "Companies of INN", "[value(@Inn)]" },
                new[] { "[foreach(Company|c):c.INN == @Inn]" },
                new[] { "[value(c.Name)]", "[value(c.INN)]" },
                new[] { "[end]" }));

            // NoCatalogue throws on every call, so this run also shows the report never asks the
            // catalogue.
            var engine = new ReportEngine(ReportingModule.Node, ReportingModule.Module.Database.UnitOfWorkFactory, new NoCatalogue());
            var report = new Report { Guid = Guid.NewGuid(), Name = "companies", TemplatePath = "companies.xml", ReportType = ReportType.Report, IsUserTemplate = true };
            var provider = engine.GetReportProvider(report);
            Assert.True(provider.CheckFormatConsistency());

            var output = new MemoryStream();
            provider.GenerateToStream(Model(Value("Inn", inn)), output);
            var rows = Rows(output);

            Assert.Equal(new[] { "Companies of INN", inn }, rows[0]);
            // The foreach order is not asserted, so names are sorted before comparing. Only the
            // two companies with the random INN are expected.
            Assert.Equal(new[] { "North Works", "South Works" }, rows.Skip(1).Select(r => r[0]).OrderBy(n => n).ToArray());
            Assert.All(rows.Skip(1), r => Assert.Equal(inn, r[1]));
        }

        [Fact]
        public void ReportEngine_GivesNoProviderForAMissingTemplate_AndRejectsABrokenOne()
        {
            ReportingModule.Ensure();
            var engine = new ReportEngine(ReportingModule.Node, ReportingModule.Module.Database.UnitOfWorkFactory, new NoCatalogue());

            Assert.Null(engine.GetReportProvider(new Report { Guid = Guid.NewGuid(), TemplatePath = "absent.xml", ReportType = ReportType.Report, IsUserTemplate = true }));
            // The cast selects the Report overload of GetReportProvider.
            Assert.Throws<ArgumentNullException>(() => engine.GetReportProvider((Report)null));

            var reports = CalvanexPaths.OfNode(ReportingModule.Node.Name).Reports;
            Directory.CreateDirectory(reports);
            // A truncated document: an open Worksheet with no closing tags. The provider is still
            // returned, but its format check fails and generation throws InvalidTemplateException.
            File.WriteAllText(Path.Combine(reports, "broken.xml"), "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet>");
            var provider = engine.GetReportProvider(new Report { Guid = Guid.NewGuid(), TemplatePath = "broken.xml", ReportType = ReportType.Report, IsUserTemplate = true });
            Assert.False(provider.CheckFormatConsistency());
            Assert.Throws<InvalidTemplateException>(() => provider.GenerateToStream(new OrlModel(), new MemoryStream()));
        }

        /// <summary>The catalogue the report engine is handed; these reports name no course.</summary>
        private class NoCatalogue : IWholeCatalogueProvider
        {
            /// <summary>
            /// Every member throws NotSupportedException, so any catalogue use by a report under
            /// test fails at once.
            /// </summary>
            public object GetWholeCatalogue(MaterialType type, CourseSource[] sources, bool withQuestionnaire = true) { throw new NotSupportedException(); }
            public IEnumerable<CatalogueScrollItem> GetWholeMappedCatalogue(MaterialType type, CourseSource[] sources, bool withQuestionnaire = true) { throw new NotSupportedException(); }
            public void GenerateWholeCatalogueJson(MaterialType type, CourseSource[] sources) { throw new NotSupportedException(); }
        }
    }
}
