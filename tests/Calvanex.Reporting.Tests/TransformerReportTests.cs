/*
 * Runs two model transformers, named in a template's transform row, against hand-made
 * learning-center tables in the test module's schema. Each test creates the tables if missing and
 * inserts a uniquely named group plus a '-other' sibling. The tests treat the sibling's id as
 * groupId + 1. Each test then adds employees and, for the protocol tests, prepare results, fills
 * an OrlModel and runs OrlInterpreter. The tables persist in the shared schema across tests and
 * runs. Isolation therefore rests on guid-based names and ids rather than empty tables, and each
 * test asserts only rows tied to its own group or company name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calvanex.Reporting.Orl;
using Npgsql;
using Xunit;

namespace Calvanex.Reporting.Tests
{
    /// <summary>
    /// A report whose template names a model transformer (<c>[transform(Type)]</c>): the
    /// interpreter creates it, and the template reads the rows it put into the model.
    /// </summary>
    public class TransformerReportTests
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// The learning-center tables (as the module's automapping names them) that the employees
        /// repository reads; the learning-center automapping is not built in these tests.
        /// </summary>
        private const string LearningCenterTables = @"
CREATE TABLE IF NOT EXISTS company (id serial PRIMARY KEY, ""name"" text);
CREATE TABLE IF NOT EXISTS ""group"" (id serial PRIMARY KEY, ""name"" text);
CREATE TABLE IF NOT EXISTS placement (id serial PRIMARY KEY, ""name"" text);
CREATE TABLE IF NOT EXISTS employee (id uuid PRIMARY KEY, surname text, ""name"" text, givenname text, isactive boolean,
  groupid int, companyid int, placementid int);
CREATE TABLE IF NOT EXISTS studyflow___employee (studyflowid uuid, employeeid uuid);
CREATE TABLE IF NOT EXISTS prepareresult (id serial PRIMARY KEY, employeeid uuid, employeefullname text, employeecompanyname text,
  employeeplacementname text, snils text, profilesname text, examareas text, coursecode text, coursenamewithcode text,
  lasttimestamp timestamp, profileexamtype text);";

        /// <summary>
        /// Four employees are set up in the named group or its sibling. Ash is active and in the
        /// flow, so it is kept. Birch is active but not in the flow, Cedar is in the flow but
        /// inactive, and Dale is active and in the flow but in the sibling group. Only Ash is
        /// expected, with its group name and company name.
        /// </summary>
        [Fact]
        public void EmployeeActualGroupStudyFlowTransformer_ListsTheActiveEmployeesOfTheGroupAndStudyFlow()
        {
            ReportingModule.Ensure();
            ReportingModule.Execute(LearningCenterTables);
            var groupName = "G" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ReportingModule.Execute(@"INSERT INTO ""group"" (""name"") VALUES (@p0), (@p0 || '-other')", groupName);
            ReportingModule.Execute(@"INSERT INTO company (""name"") VALUES ('Works')");
            var flow = Guid.NewGuid();
            var inFlow = Guid.NewGuid();
            var notInFlow = Guid.NewGuid();
            var inactive = Guid.NewGuid();
            var otherGroup = Guid.NewGuid();
            // Cross-joins the one matching group row with four literal employees. Shift 0 keeps an
            // employee in the group, and shift 1 moves it to the sibling whose id is one higher.
            // The company id is the highest one, which is the 'Works' row just inserted.
            ReportingModule.Execute(@"INSERT INTO employee (id, surname, ""name"", givenname, isactive, groupid, companyid)
SELECT e.id, e.surname, 'Ann', NULL, e.active, g.id + e.shift, (SELECT max(id) FROM company)
  FROM ""group"" g,
       (VALUES (@p0, 'Ash', true, 0), (@p1, 'Birch', true, 0), (@p2, 'Cedar', false, 0), (@p3, 'Dale', true, 1)) AS e(id, surname, active, shift)
 WHERE g.""name"" = @p4", inFlow, notInFlow, inactive, otherGroup, groupName);
            // Links Ash, Cedar and Dale to the flow, but not Birch.
            ReportingModule.Execute("INSERT INTO studyflow___employee (studyflowid, employeeid) VALUES (@p0, @p1), (@p0, @p2), (@p0, @p3)", flow, inFlow, inactive, otherGroup);
            var groupId = GroupId(groupName);

            var dom = new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(Template(
                new[] { "[transform(Calvanex.Reporting.Reports.EmployeeActualGroupStudyFlowModelTransformer)]" },
                new[] { "[foreach(@Employee|e)]" },
                new[] { "[value(e.Surname)]", "[value(e.GroupName)]", "[value(e.CompanyName)]" },
                new[] { "[end]" }))));
            var model = new OrlModel();
            // Passed in the forms the test expects the transformer to read: the entry holding
            // groupId followed by ',x' selects that group, and the third test shows '0' alone
            // means no group. StudyFlows carries the flow guid followed by '#'.
            model.Values["ActualGroups"] = new[] { "0", groupId + ",x" };
            model.Values["StudyFlows"] = new[] { flow + "#" };

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(model, output);

            Assert.Equal(new[] { new[] { "Ash", groupName, "Works" } }, Rows(output));
        }

        /// <summary>
        /// Ash has a North Works row and a South Yard row stamped on the next day. Birch has a
        /// 'First' exam type, and Dale sits in the sibling group, which GroupIds also requests. The
        /// filter is expected to match ' north ' to 'North Works' despite the spaces and case, and
        /// to drop Birch for not being unscheduled. DateEnd is midnight of the first day, yet its
        /// 15:00 rows are kept, so the end date is expected to cover that whole day. The result is
        /// Ash and Dale, in that order.
        /// </summary>
        [Fact]
        public void PrepareResultTransformer_ListsTheResultsTheProtocolFilterKeeps()
        {
            ReportingModule.Ensure();
            ReportingModule.Execute(LearningCenterTables);
            var groupName = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ReportingModule.Execute(@"INSERT INTO ""group"" (""name"") VALUES (@p0), (@p0 || '-other')", groupName);
            var groupId = GroupId(groupName);
            var ash = Guid.NewGuid();
            var birch = Guid.NewGuid();
            var dale = Guid.NewGuid();
            ReportingModule.Execute(@"INSERT INTO employee (id, surname, ""name"", isactive, groupid) VALUES
  (@p0, 'Ash', 'Ann', true, @p3), (@p1, 'Birch', 'Bo', true, @p3), (@p2, 'Dale', 'Di', true, @p3 + 1)", ash, birch, dale, groupId);
            ReportingModule.Execute(@"INSERT INTO prepareresult (employeeid, employeefullname, employeecompanyname, lasttimestamp, profileexamtype) VALUES
  (@p0, 'Ash Ann', 'North Works', '2026-01-10 15:00', 'Unscheduled'),
  (@p0, 'Ash Ann', 'South Yard', '2026-01-11 09:00', 'Unscheduled'),
  (@p1, 'Birch Bo', 'North Works', '2026-01-10 15:00', 'First'),
  (@p2, 'Dale Di', 'North Works', '2026-01-10 15:00', 'Unscheduled')", ash, birch, dale);

            var dom = new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(Template(
                new[] { "[transform(Calvanex.Reporting.Reports.PrepareResultModelTransformer)]" },
                new[] { "[foreach(@PrepareResults|p)]" },
                new[] { "[value(p.EmployeeFullName)]", "[value(p.EmployeeCompanyName)]" },
                new[] { "[end]" }))));
            // GroupIds lists both group ids, each followed by an underscore, so Dale's sibling
            // group is requested too.
            var model = new OrlModel(new PrepareResultsProtocolModel
            {
                AllEntities = true, RangeBegin = 1, RangeEnd = 10, GroupIds = groupId + "_" + (groupId + 1) + "_",
                CompanyName = " north ", IsUnscheduled = true, DateEnd = new DateTime(2026, 1, 10)
            });

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(model, output);

            Assert.Equal(new[] { new[] { "Ash Ann", "North Works" }, new[] { "Dale Di", "North Works" } }, Rows(output));
        }

        [Fact]
        public void EmployeeActualGroupStudyFlowTransformer_WithNoGroupChosen_ListsTheActiveEmployeesOfTheStudyFlow()
        {
            ReportingModule.Ensure();
            ReportingModule.Execute(LearningCenterTables);
            var groupName = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ReportingModule.Execute(@"INSERT INTO ""group"" (""name"") VALUES (@p0), (@p0 || '-other')", groupName);
            var flow = Guid.NewGuid();
            var ash = Guid.NewGuid();
            var cedar = Guid.NewGuid();
            var dale = Guid.NewGuid();
            ReportingModule.Execute(@"INSERT INTO employee (id, surname, ""name"", isactive, groupid) VALUES
  (@p0, 'Ash', 'Ann', true, @p3), (@p1, 'Cedar', 'Cy', false, @p3), (@p2, 'Dale', 'Di', true, @p3 + 1)", ash, cedar, dale, GroupId(groupName));
            ReportingModule.Execute("INSERT INTO studyflow___employee (studyflowid, employeeid) VALUES (@p0, @p1), (@p0, @p2), (@p0, @p3)", flow, ash, cedar, dale);

            var dom = new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(Template(
                new[] { "[transform(Calvanex.Reporting.Reports.EmployeeActualGroupStudyFlowModelTransformer)]" },
                new[] { "[foreach(@Employee|e)]" },
                new[] { "[value(e.Surname)]" },
                new[] { "[end]" }))));
            var model = new OrlModel();
            model.Values["ActualGroups"] = new[] { "0" };
            model.Values["StudyFlows"] = new[] { flow + "#" };

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(model, output);

            // Output order is not asserted, so surnames are sorted first.
            Assert.Equal(new[] { "Ash", "Dale" }, Rows(output).Select(r => r[0]).OrderBy(n => n).ToArray());
        }

        /// <summary>
        /// GroupIds requests both groups, but GroupIdsForUser holds only the named group, so Dale's
        /// sibling-group result is expected to disappear. CompanyName is the unique group name, so
        /// rows from other tests' companies cannot match.
        /// </summary>
        [Fact]
        public void PrepareResultTransformer_KeepsTheRequestedGroupsWithinTheUsersGroups()
        {
            ReportingModule.Ensure();
            ReportingModule.Execute(LearningCenterTables);
            var groupName = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ReportingModule.Execute(@"INSERT INTO ""group"" (""name"") VALUES (@p0), (@p0 || '-other')", groupName);
            var groupId = GroupId(groupName);
            var ash = Guid.NewGuid();
            var dale = Guid.NewGuid();
            ReportingModule.Execute(@"INSERT INTO employee (id, surname, ""name"", isactive, groupid) VALUES
  (@p0, 'Ash', 'Ann', true, @p2), (@p1, 'Dale', 'Di', true, @p2 + 1)", ash, dale, groupId);
            ReportingModule.Execute(@"INSERT INTO prepareresult (employeeid, employeefullname, employeecompanyname, lasttimestamp, profileexamtype) VALUES
  (@p0, 'Ash Ann', @p2, '2026-01-10 15:00', 'Unscheduled'),
  (@p1, 'Dale Di', @p2, '2026-01-10 15:00', 'Unscheduled')", ash, dale, groupName);

            var dom = new OrlParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(Template(
                new[] { "[transform(Calvanex.Reporting.Reports.PrepareResultModelTransformer)]" },
                new[] { "[foreach(@PrepareResults|p)]" },
                new[] { "[value(p.EmployeeFullName)]" },
                new[] { "[end]" }))));
            var model = new OrlModel(new PrepareResultsProtocolModel
            {
                AllEntities = true, RangeBegin = 1, RangeEnd = 10, GroupIds = groupId + "_" + (groupId + 1) + "_",
                GroupIdsForUser = new List<int> { groupId }, CompanyName = groupName
            });

            var output = new MemoryStream();
            new OrlInterpreter(dom).Execute(model, output);

            Assert.Equal(new[] { new[] { "Ash Ann" } }, Rows(output));
        }

        /// <summary>
        /// Same reading as in ReportTests: rewind, take each Data text, and drop rows that are
        /// entirely empty.
        /// </summary>
        private static string[][] Rows(Stream output)
        {
            output.Position = 0;
            return XDocument.Load(output).Descendants(XName.Get("Row", Ss))
                .Select(r => r.Elements(XName.Get("Cell", Ss)).Select(c => (string)c.Element(XName.Get("Data", Ss)) ?? "").ToArray())
                .Where(r => r.Any(c => c != ""))
                .ToArray();
        }

        /// <summary>
        /// This connection sets no search_path, so the table is qualified with the quoted schema.
        /// The cast unboxes the serial id as int and throws if no group has that name.
        /// </summary>
        private static int GroupId(string name)
        {
            using (var connection = new NpgsqlConnection(ReportingModule.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT id FROM \"" + ReportingModule.Schema + "\".\"group\" WHERE \"name\" = @name";
                    command.Parameters.AddWithValue("name", name);
                    return (int)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Declares only the ss prefix, which is all these plain-cell templates use. It escapes
        /// cell text the same way ReportTests does.
        /// </summary>
        private static string Template(params string[][] rows)
        {
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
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
    }
}
