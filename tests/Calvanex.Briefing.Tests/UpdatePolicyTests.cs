/*
 * Runs update policies against the executing briefing module. One step gets a database and config
 * files prepared as the older version had them. A policy base helper is checked for table
 * existence. A config step moves scheduler settings into another section, and an old package
 * reader is fed a truncated file. The tests share the module's database and config locations, so
 * each writes the files it needs.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Xunit;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// An update policy run as the update runs it: the module is loaded, then the policy's
    /// AfterModuleLoaded changes the module's schema and data and merges the new config files the
    /// update brought (the installation's JALNOTIX.Invoker.exe.new.config, the module's web.new.config).
    /// </summary>
    [Collection("executing briefing module")]
    public class UpdatePolicyTests
    {
        private readonly ExecutingBriefingModule _fixture;
        private readonly string _invokerNewConfig;
        private readonly string _webNewConfig;

        public UpdatePolicyTests(ExecutingBriefingModule fixture)
        {
            _fixture = fixture;
            // Each new config sits next to the config it replaces: the invoker's in the
            // installation root, the web one in the module's folder.
            _invokerNewConfig = Path.Combine(Installation.Root, "JALNOTIX.Invoker.exe.new.config");
            _webNewConfig = Path.Combine(_fixture.Module.Context.Location, "web.new.config");
        }

        /// <summary>
        /// A minimal config whose only setting contains 3.6.3, so the taken files can be recognised
        /// by that text.
        /// </summary>
        private const string NewConfig = "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"from\" value=\"3.6.3\" /></appSettings></configuration>";

        private static IUpdatePolicy Policy_3_6_2_To_3_6_3()
        {
            return new Calvanex.Briefing.UpdatePolicies.From_3_6_2_To_3_6_3.Policy();
        }

        [Fact]
        public void Policy_3_6_2_To_3_6_3_AddsTheTerminalsMobileLoginColumn_AndTakesTheNewConfigs()
        {
            // A 3.6.2 database: terminals without the mobile login flag.
            _fixture.Scalar("ALTER TABLE terminal DROP COLUMN IF EXISTS allowloginfrommobile; DELETE FROM terminal WHERE name = 'T1'; INSERT INTO terminal (name, serviceport, type) VALUES ('T1', 5001, 'Calvanex')");
            // Both new configs must exist before the step runs; the test without them expects a
            // failure instead.
            File.WriteAllText(_invokerNewConfig, NewConfig);
            File.WriteAllText(_webNewConfig, NewConfig);

            // The step should add the column with false for the existing T1 row, and write the new
            // configs' content into web.config and the invoker's config.
            Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_fixture.Module);

            Assert.Equal(false, _fixture.Scalar("SELECT allowloginfrommobile FROM terminal WHERE name = 'T1'"));
            Assert.Contains("3.6.3", File.ReadAllText(Path.Combine(_fixture.Module.Context.Location, "web.config")));
            Assert.Contains("3.6.3", File.ReadAllText(Path.Combine(Installation.Root, "JALNOTIX.Invoker.exe.config")));

            // Run again on the updated schema: the column is there, nothing changes.
            _fixture.Scalar("UPDATE terminal SET allowloginfrommobile = true");
            // The true value set just before must survive, so a rerun does not reset the column
            // for existing rows.
            Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_fixture.Module);
            Assert.Equal(true, _fixture.Scalar("SELECT allowloginfrommobile FROM terminal WHERE name = 'T1'"));
        }

        [Fact]
        public void Policy_WithoutTheNewConfigOfTheUpdate_Fails()
        {
            File.Delete(_invokerNewConfig);
            File.Delete(_webNewConfig);

            // Without the invoker's new config the step throws, and the message names that file.
            var error = Assert.Throws<InvalidOperationException>(() => Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_fixture.Module));
            Assert.Contains("JALNOTIX.Invoker.exe.new.config", error.Message);
        }

        /// <summary>
        /// Records whether two tables exist when the base class calls ModifyStructureAndData. The
        /// test relies on AfterModuleLoaded reaching that call.
        /// </summary>
        private class TableCheckingPolicy : Calvanex.Core.Update.PolicyBase
        {
            public bool HasTerminal;
            public bool HasMissing;

            public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
            {
                HasTerminal = IsTableExist(sessionManager.Get(), "terminal");
                HasMissing = IsTableExist(sessionManager.Get(), "nosuchtable");
            }
        }

        [Fact]
        public void TableCheck_OnPostgreSql_FindsTheModulesTables()
        {
            var policy = new TableCheckingPolicy();

            policy.AfterModuleLoaded(_fixture.Module);

            Assert.True(policy.HasTerminal);
            Assert.False(policy.HasMissing);
        }

        /// <summary>
        /// An older config with the scheduler's settings section holding MaxRetry 7, written as
        /// both the invoker and the web config.
        /// </summary>
        private const string SchedulerConfig =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
            "<sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">" +
            "<section name=\"Calvanex.Notification.Email.Scheduler.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" requirePermission=\"false\" />" +
            "</sectionGroup></configSections><applicationSettings><Calvanex.Notification.Email.Scheduler.Properties.Settings>" +
            "<setting name=\"MaxRetry\" serializeAs=\"String\"><value>7</value></setting>" +
            "</Calvanex.Notification.Email.Scheduler.Properties.Settings></applicationSettings></configuration>";

        [Fact]
        public void Policy_5_1_3_To_5_1_5_MovesTheSchedulerSettings_IntoANewJalnotixCoreSection()
        {
            var configs = new[] { Path.Combine(Installation.Root, "JALNOTIX.Invoker.exe.config"), Path.Combine(_fixture.Module.Context.Location, "web.config") };
            // Makes sure the node template file exists for the step, creating it empty if needed
            // and leaving any content untouched.
            Directory.CreateDirectory(Path.GetDirectoryName(CalvanexPaths.Default.NginxNodeConfTemplate));
            File.AppendAllText(CalvanexPaths.Default.NginxNodeConfTemplate, "");
            try
            {
                foreach (var config in configs)
                {
                    File.WriteAllText(config, SchedulerConfig);
                }

                // The step should move MaxRetry into the applicationSettings section named after
                // the core settings, keeping the value 7.
                new Calvanex.UpdatePolicies.From_5_1_3_To_5_1_5.Policy(null).ModifyConfigApplicationSettings(_fixture.Module);

                foreach (var config in configs)
                {
                    // Each file is opened as a mapped exe configuration, so the section is read
                    // from that file alone and not from the test host's config.
                    var section = (ClientSettingsSection)ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = config }, ConfigurationUserLevel.None)
                        .GetSection("applicationSettings/JALNOTIX.Core.Properties.Settings");
                    Assert.Equal("7", section.Settings.Get("MaxRetry").Value.ValueXml.InnerText);
                }
            }
            finally
            {
                // The configs are deleted even when an assertion fails, so no later test in the
                // collection reads these scheduler-only files.
                foreach (var config in configs)
                {
                    File.Delete(config);
                }
            }
        }

        [Fact]
        public void PackageReader_5_4_3_OnATruncatedCatalogue_FailsInsteadOfSpinning()
        {
            // Old layout: catalogue offsets 10 and 10, not encrypted; the catalogue at 10 claims
            // 1000 bytes but holds 5.
            var path = Path.Combine(Installation.Root, "truncated.ecp");
            // The header is 4 + 4 + 2 bytes, which puts the catalogue at byte 10. Its 4-byte
            // length is followed by only 5 of the 1000 bytes. The 19-byte file therefore ends 995
            // bytes early, and the reader has to stop at the end of the stream.
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(10u);
                writer.Write(10u);
                writer.Write((ushort)0x1111);
                writer.Write(1000u);
                writer.Write(new byte[5]);
            }

            // The read runs on a task, so a loop that never ends cannot hang the test. After 30
            // seconds WaitAny returns -1 and the assertion fails with its message.
            var read = Task.Run(() =>
            {
                using (var reader = new EcpCoursePackageReader_5_4_3(path, new NoEncryptionCryptoService_5_4_3()))
                {
                    reader.OpenCoursePartition();
                }
            });

            Assert.True(Task.WaitAny(new Task[] { read }, TimeSpan.FromSeconds(30)) == 0, "the read does not end");
            // The faulted task wraps the reader's error in an AggregateException, and its inner
            // exception must be EndOfStreamException.
            Assert.IsType<EndOfStreamException>(read.Exception.InnerException);
        }
    }
}
