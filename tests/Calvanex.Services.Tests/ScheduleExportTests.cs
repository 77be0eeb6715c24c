/*
 * Runs the exam schedule export Runner in process on a PostgreSQL schema of its own and checks the
 * CSV files it writes. The constructor creates the schema and loads ScheduleSchema.sql into it. It
 * seeds one group, one company and one appointment, two employees (one of them anonymous), two
 * profiles and one passed result. The runner gets the schema's name as nodeName and a temporary
 * dataPath. Dispose drops the schema and deletes the output folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Monitoring.Exam.Scheduler;
using Npgsql;
using Xunit;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// The exam schedule export module (008) as the platform runs it (`runner
    /// Calvanex.Monitoring.Exam.Scheduler /dataPath: /nodeName:`): the schedule of the node's
    /// schema in PostgreSQL (tables and views as ScheduleSchema.sql makes them; a schema of its
    /// own, dropped at the end) written as CSV files into dataPath.
    /// </summary>
    public sealed class ScheduleExportTests : IDisposable
    {
        /// <summary>
        /// Passed as nodeName; a name with no such schema makes the runner write nothing, as the
        /// second test checks.
        /// </summary>
        private readonly string _schema = "calvanex_schedule_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "calvanex-schedule-" + Guid.NewGuid().ToString("N"));

        public ScheduleExportTests()
        {
            Installation.Ensure();
            // SET search_path makes the script's unqualified table names land in the new schema,
            // and everything runs as one command. "group" is quoted because GROUP is a reserved
            // word.
            Execute("CREATE SCHEMA \"" + _schema + "\"; SET search_path TO \"" + _schema + "\";"
                + File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ScheduleExportTests).Assembly.Location), "ScheduleSchema.sql"))
                + @"
INSERT INTO ""group"" (id, name) VALUES (1, 'Shift A');
INSERT INTO company (id, name) VALUES (1, 'Plant');
INSERT INTO appointment (id, name, groupid) VALUES (1, 'Operator', 1);
INSERT INTO employee (id, name, surname, givenname, groupid, companyid) VALUES
    ('11111111-1111-1111-1111-111111111111', 'Ivan', 'Ivanov', 'Petrovich', 1, 1),
    ('22222222-2222-2222-2222-222222222222', 'Anon', 'Anonymous', NULL, 1, 1);
UPDATE employee SET isanonymous = true WHERE name = 'Anon';
INSERT INTO profile (id, name, alternativename, periodicity) VALUES (1, 'Fire safety', 'FS', 12), (2, 'Electrical safety', 'ES', 6);
INSERT INTO employee___profile VALUES ('11111111-1111-1111-1111-111111111111', 1), ('22222222-2222-2222-2222-222222222222', 1);
INSERT INTO appointment___employee VALUES (1, '11111111-1111-1111-1111-111111111111');
INSERT INTO appointment___profile VALUES (1, 1), (1, 2);
INSERT INTO profileresults (concreteemployeeid, concreteprofileid, datepassed, nextdate, ispassed, isclosed)
    VALUES ('11111111-1111-1111-1111-111111111111', 1, '2026-01-15', '2027-01-15', true, true);");
        }

        public void Dispose()
        {
            Execute("DROP SCHEMA IF EXISTS \"" + _schema + "\" CASCADE");
            // The runner may not have created the folder, so it is checked first.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private static void Execute(string sql)
        {
            using (var connection = new NpgsqlConnection(Installation.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        private void Run(Dictionary<string, string> moduleParams)
        {
            // The runner is given no module and only the parameters steer it; a null dictionary
            // throws NullReferenceException, as the last test asserts.
            new Runner().Run(null, moduleParams);
        }

        [Fact]
        public void Export_WritesEachEmployeesProfilesWithTheirDates_AndTheAppointmentsProfiles()
        {
            Run(new Dictionary<string, string> { { "dataPath", _dataPath }, { "nodeName", _schema } });

            var results = File.ReadAllLines(Path.Combine(_dataPath, "MonitoringFlattenedProfileResult.csv"));
            // The header and one row a profile of the named employee: the one assigned directly
            // and through the appointment once, with its last result; the anonymous one is left out.
            Assert.Equal(3, results.Length);
            // The employee's name is written as surname, name, given name; Fire safety carries the
            // stored result's passed and next dates side by side.
            Assert.Contains(results, l => l.Contains("Ivanov Ivan Petrovich") && l.Contains("Fire safety") && l.Contains("2026-01-15,2027-01-15"));
            // Electrical safety comes only through the appointment and has no result, yet it
            // carries today's date between commas.
            Assert.Contains(results, l => l.Contains("Ivanov Ivan Petrovich") && l.Contains("Electrical safety") && l.Contains("," + DateTime.Today.ToString("yyyy-MM-dd") + ","));
            Assert.DoesNotContain(results, l => l.Contains("Anonymous"));

            // One row per appointment, with its profiles' alternative names joined by a comma and
            // a space, so the CSV field is quoted.
            Assert.Equal(new[] { "AppointmentId,AppointmentName,ProfileAlternativeNames,GroupId", "1,Operator,\"FS, ES\",1" },
                File.ReadAllLines(Path.Combine(_dataPath, "ProfilesAppointmentName.csv")));
        }

        [Fact]
        public void Export_WithoutNodeOrParameters_WritesNothing()
        {
            Run(new Dictionary<string, string> { { "dataPath", _dataPath } });
            Assert.False(File.Exists(Path.Combine(_dataPath, "MonitoringFlattenedProfileResult.csv")));

            // A nodeName with no matching schema also leaves both files unwritten.
            Run(new Dictionary<string, string> { { "dataPath", _dataPath }, { "nodeName", "no_such_schema_" + _schema } });
            Assert.False(File.Exists(Path.Combine(_dataPath, "MonitoringFlattenedProfileResult.csv")));
            Assert.False(File.Exists(Path.Combine(_dataPath, "ProfilesAppointmentName.csv")));

            Assert.Throws<NullReferenceException>(() => Run(null));
        }
    }
}
