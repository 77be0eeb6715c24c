using Calvanex.Sub.Configuration;
using Calvanex.Sub.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Calvanex.Sub.Tests;

/// <summary>
/// The settings the service reads and rewrites.
/// </summary>
public class SettingsTests
{
    [Fact]
    public void Rewriting_the_settings_file_keeps_the_settings_its_model_does_not_declare()
    {
        var content = JsonConvert.DeserializeObject<SubConfigurationFileContent>("""
            { "TrustAllCertificates": true, "Logging": { "LogLevel": { "Default": "Warning", "Microsoft.EntityFrameworkCore": "Error" } } }
            """)!;
        content.ProxyAddress = "http://127.0.0.1:3128";

        var written = JObject.Parse(JsonConvert.SerializeObject(content));

        Assert.True((bool)written["TrustAllCertificates"]!);
        Assert.Equal("Error", (string)written["Logging"]!["LogLevel"]!["Microsoft.EntityFrameworkCore"]!);
        Assert.Equal("http://127.0.0.1:3128", (string)written["ProxyAddress"]!);
    }

    [Fact]
    public void The_database_password_from_the_environment_is_taken_as_it_is()
    {
        Environment.SetEnvironmentVariable("OLIMPOKS_DB_PASSWORD", "pa$0ss");
        try
        {
            Assert.Equal("Host=h;Password=pa$0ss;Database=d",
                PostgreSQLConnectionService.GetModifiedConnectionString("Host=h;Password=old;Database=d"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("OLIMPOKS_DB_PASSWORD", null);
        }
    }
}
