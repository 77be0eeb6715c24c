using System.IO.Compression;
using Xunit;

namespace Tools.Tests;

/// <summary>074_part: /mode:0 backs the materials folders up into backup.zip, /mode:1 restores an archive.</summary>
public class MaterialsBackupTests
{
    private static readonly string[] RequiredFiles =
    {
        "nginx-1.10.0/conf/nginx.conf", "nginx-1.10.0/conf/nginx-template.conf", "nginx-1.10.0/conf/nginx-node-template.conf",
        "modules/Calvanex/web.config", "JALNOTIX.Invoker.exe.config", "microservices/Calvanex.Auth/appsettings.json",
        "microservices/Calvanex.Exam/appsettings.json", "microservices/Calvanex.Sink/appsettings.json",
        "microservices/Calvanex.Sub/appsettings.json", "microservices/Calvanex.Stat/appsettings.json",
        "supervisor/Config.json", "logs/calvanex.info",
    };

    private static string MakeRoot()
    {
        var root = ToolRunner.TempDir();
        foreach (var f in RequiredFiles.Concat(new[]
                 {
                     "courses/Commercial.ecp", "courses/CreatedByUser/Own.ecp", "courses/Commercial.etp",
                     "normatives/Norm.enp", "data/ccat.scc", "data/nested/skip.scc", "reports/r.xml",
                 }))
        {
            var path = Path.Combine(root, f);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllText(path, f);
        }
        return root;
    }

    private static string[] Backup(string root, string dest, params string[] flags)
    {
        var (code, output) = ToolRunner.Run("MaterialsBackup",
            new[] { "/mode:0", "/rootPath:" + root, "/destPath:" + dest }.Concat(flags).ToArray());
        Assert.True(code == 0, output);
        var zip = Assert.Single(Directory.GetFiles(dest, "backup.zip", SearchOption.AllDirectories));
        using var archive = ZipFile.OpenRead(zip);
        return archive.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
    }

    [Fact]
    public void BackupThenRestorePutsTheFilesBackButKeepsTheTargetsInfoFile()
    {
        var root = MakeRoot();
        var dest = ToolRunner.TempDir();
        Backup(root, dest, "/includeCommercialMaterials:true", "/includeCreatedMaterials:true");
        var zip = Directory.GetFiles(dest, "backup.zip", SearchOption.AllDirectories)[0];
        Assert.StartsWith("full-", Path.GetFileName(Path.GetDirectoryName(zip)));

        var target = ToolRunner.TempDir();
        File.WriteAllText(Path.Combine(target, "courses.keep"), "");
        Directory.CreateDirectory(Path.Combine(target, "logs"));
        File.WriteAllText(Path.Combine(target, "logs", "calvanex.info"), "target's own");
        var (code, output) = ToolRunner.Run("MaterialsBackup", "/mode:1", "/archivePath:" + zip, "/destPath:" + target);

        Assert.True(code == 0, output);
        Assert.Equal("courses/CreatedByUser/Own.ecp", File.ReadAllText(Path.Combine(target, "courses/CreatedByUser/Own.ecp")));
        Assert.Equal("normatives/Norm.enp", File.ReadAllText(Path.Combine(target, "normatives/Norm.enp")));
        Assert.Equal("target's own", File.ReadAllText(Path.Combine(target, "logs", "calvanex.info")));
    }

    [Fact]
    public void TheFlagsChooseCommercialOrCreatedMaterials()
    {
        var root = MakeRoot();
        var commercial = Backup(root, ToolRunner.TempDir(), "/includeCommercialMaterials:true");
        var created = Backup(root, ToolRunner.TempDir(), "/includeCreatedMaterials:true");
        var neither = Backup(root, ToolRunner.TempDir());

        Assert.Contains("courses/Commercial.ecp", commercial);
        Assert.Contains("courses/Commercial.etp", commercial);
        Assert.Contains("normatives/Norm.enp", commercial);
        Assert.DoesNotContain("courses/CreatedByUser/Own.ecp", commercial);

        Assert.Contains("courses/CreatedByUser/Own.ecp", created);
        Assert.DoesNotContain("courses/Commercial.ecp", created);
        Assert.DoesNotContain("normatives/Norm.enp", created);

        Assert.DoesNotContain(neither, e => e.StartsWith("courses/") || e.StartsWith("normatives/"));
        // data/*.scc is taken from the top folder only; reports whatever the flags.
        Assert.Contains("data/ccat.scc", neither);
        Assert.DoesNotContain("data/nested/skip.scc", neither);
        Assert.Contains("reports/r.xml", neither);
    }

    [Fact]
    public void RestoreSkipsEntriesThatLeaveTheTargetFolder()
    {
        var dir = ToolRunner.TempDir();
        var zip = Path.Combine(dir, "evil.zip");
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            using (var w = new StreamWriter(archive.CreateEntry("../escaped.txt").Open())) w.Write("x");
            using (var w = new StreamWriter(archive.CreateEntry("inside/ok.txt").Open())) w.Write("y");
        }
        var target = Path.Combine(dir, "target");

        var (code, output) = ToolRunner.Run("MaterialsBackup", "/mode:1", "/archivePath:" + zip, "/destPath:" + target);

        Assert.True(code == 0, output);
        Assert.True(File.Exists(Path.Combine(target, "inside", "ok.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "escaped.txt")));
    }

    [Theory]
    [InlineData("parametr mode is empty", "/destPath:/tmp")]
    [InlineData("parametr destPath is empty", "/mode:0")]
    [InlineData("parametr rootPath is empty", "/mode:0", "/destPath:/tmp")]
    [InlineData("parametr archivePath is empty", "/mode:1", "/destPath:/tmp")]
    [InlineData("parametr includeCommercialMaterials has wrong value", "/mode:0", "/includeCommercialMaterials:yes")]
    public void AMissingOrWrongParameterIsNamedAndExitsWithMinusOne(string message, params string[] args)
    {
        var (code, output) = ToolRunner.Run("MaterialsBackup", args);
        Assert.Equal(255, code);
        Assert.Contains(message, output);
    }

    [Fact]
    public void BackupFailsWhenAFileItAlwaysTakesIsMissing()
    {
        var root = MakeRoot();
        File.Delete(Path.Combine(root, "supervisor/Config.json"));
        var (code, output) = ToolRunner.Run("MaterialsBackup", "/mode:0", "/rootPath:" + root, "/destPath:" + ToolRunner.TempDir());
        Assert.Equal(255, code);
        Assert.Contains("FileNotFoundException", output);
    }

    [Fact]
    public void BackupOfALaidOutInstallationTakesTheModulesWebConfig()
    {
        var repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        var root = ToolRunner.TempDir();
        var layout = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("bash") { ArgumentList = { Path.Combine(repo, ".ci/calvanex/layout"), root } })!;
        layout.WaitForExit();
        Assert.Equal(0, layout.ExitCode);
        // The files of an installation that the layout does not make (the other services' and the supervisor's).
        foreach (var f in RequiredFiles.Where(f => f != "modules/Calvanex/web.config"))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, f))!);
            File.WriteAllText(Path.Combine(root, f), f);
        }

        var dest = ToolRunner.TempDir();
        var entries = Backup(root, dest);
        Directory.Delete(root, true);
        Directory.Delete(dest, true);
        Assert.Contains("modules/Calvanex/web.config", entries);
    }
}
