using System;
using System.IO;
using Calvanex.Core.Update;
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
        private readonly ExecutingBriefingModule _f;
        private readonly string _invokerNewConfig;
        private readonly string _webNewConfig;

        public UpdatePolicyTests(ExecutingBriefingModule fixture)
        {
            _f = fixture;
            _invokerNewConfig = Path.Combine(Installation.Root, "JALNOTIX.Invoker.exe.new.config");
            _webNewConfig = Path.Combine(_f.Module.Context.Location, "web.new.config");
        }

        private const string NewConfig = "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"from\" value=\"3.6.3\" /></appSettings></configuration>";

        private static IUpdatePolicy Policy_3_6_2_To_3_6_3()
        {
            return new Calvanex.Briefing.UpdatePolicies.From_3_6_2_To_3_6_3.Policy();
        }

        [Fact]
        public void Policy_3_6_2_To_3_6_3_AddsTheTerminalsMobileLoginColumn_AndTakesTheNewConfigs()
        {
            // A 3.6.2 database: terminals without the mobile login flag.
            _f.Scalar("ALTER TABLE terminal DROP COLUMN IF EXISTS allowloginfrommobile; DELETE FROM terminal WHERE name = 'T1'; INSERT INTO terminal (name, serviceport, type) VALUES ('T1', 5001, 'Calvanex')");
            File.WriteAllText(_invokerNewConfig, NewConfig);
            File.WriteAllText(_webNewConfig, NewConfig);

            Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_f.Module);

            Assert.Equal(false, _f.Scalar("SELECT allowloginfrommobile FROM terminal WHERE name = 'T1'"));
            Assert.Contains("3.6.3", File.ReadAllText(Path.Combine(_f.Module.Context.Location, "web.config")));
            Assert.Contains("3.6.3", File.ReadAllText(Path.Combine(Installation.Root, "JALNOTIX.Invoker.exe.config")));

            // Run again on the updated schema: the column is there, nothing changes.
            _f.Scalar("UPDATE terminal SET allowloginfrommobile = true");
            Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_f.Module);
            Assert.Equal(true, _f.Scalar("SELECT allowloginfrommobile FROM terminal WHERE name = 'T1'"));
        }

        [Fact]
        public void Policy_WithoutTheNewConfigOfTheUpdate_Fails()
        {
            File.Delete(_invokerNewConfig);
            File.Delete(_webNewConfig);

            var error = Assert.Throws<InvalidOperationException>(() => Policy_3_6_2_To_3_6_3().AfterModuleLoaded(_f.Module));
            Assert.Contains("JALNOTIX.Invoker.exe.new.config", error.Message);
        }
    }
}
