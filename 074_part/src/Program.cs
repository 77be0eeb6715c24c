/*
 * A command-line tool that either packs chosen files under a root directory into a timestamped zip
 * backup, or restores such a zip into a destination folder. Main reads "/key:value" arguments and
 * checks them. It then sends mode "0" to Compress and mode "1" to ExtractFile, and turns the
 * outcome into the process exit code. Compress names its output folder from the two material flags
 * and gets its file list from GetEntries. GetEntries joins directory scans from
 * GetFileInfoEntries, the flag-filtered results of GetCourses, GetNormatives and GetTrainings, and
 * a fixed list of configuration files. IsDiskFullException and MessageIndicatesDiskFull sort IO
 * failures so that a full disk exits with 112.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

internal class Program
{
    static private void Main(string[] args)
    {
        // Each argument shaped "/key:value" becomes a dictionary entry, and the split keeps
        // everything after the first colon, so "/destPath:D:\bak" gives key "destPath" and value
        // "D:\bak". Arguments without a leading slash or without a colon are dropped. Keys are
        // case-sensitive, and a repeated key makes ToDictionary throw here, before the try block
        // below.
        var dictionary = args.Where(a => a.StartsWith("/"))
            .Select(a => a.Split(':', 2))
            .Where(s => s.Length == 2)
            .Select(o => new{Key = o[0].Remove(0,1), Value = o[1]})
            .ToDictionary(k => k.Key, v => v.Value);

        // Only the presence of mode is checked here; its value is compared in the try block, and a
        // value other than "0" or "1" runs neither branch and exits with 0.
        if (!dictionary.TryGetValue("mode", out string? mode))
        {
            Console.WriteLine($"parametr {nameof(mode)} is empty");
            Environment.Exit(-1);
            return;
        }
        
        string? rootPath = null;
        // rootPath is checked for emptiness only when mode is "0".
        bool hasRootPath = dictionary.TryGetValue(nameof(rootPath), out rootPath);

        bool includeCommercialMaterials = false;
        // When given, the flag must pass Boolean.TryParse, which accepts "true" or "false" in any
        // letter case; a missing flag stays false.
        if (dictionary.TryGetValue(nameof(includeCommercialMaterials), out string? valueCommercial))
        {
            if (!Boolean.TryParse(valueCommercial, out includeCommercialMaterials))
            {
                Console.WriteLine($"parametr {nameof(includeCommercialMaterials)} has wrong value ");
                Environment.Exit(-1);
                return;
            }
        }
        
        bool includeCreatedMaterials = false;
        if (dictionary.TryGetValue(nameof(includeCreatedMaterials), out string? valueCreated))
        {
            if (!Boolean.TryParse(valueCreated, out includeCreatedMaterials))
            {
                Console.WriteLine($"parametr {nameof(includeCreatedMaterials)} has wrong value ");
                Environment.Exit(-1);
                return;
            }
        }

        string? archivePath = null;
        // archivePath is checked for emptiness only when mode is "1".
        bool hasArchivePath = dictionary.TryGetValue(nameof(archivePath), out archivePath);
        
        string? destPath = null;
        // Both modes need destPath: it is the parent of the backup folder in mode 0 and the
        // extraction root in mode 1.
        if (!dictionary.TryGetValue(nameof(destPath), out destPath) || string.IsNullOrEmpty(destPath))
        {
            Console.WriteLine($"parametr {nameof(destPath)} is empty");
            Environment.Exit(-1);
            return;
        }

        // The exit code ends as 0 on success or an unknown mode, -1 on a missing path or any
        // exception, and 112 when IsDiskFullException recognises the failure; the finally block
        // exits the process with it.
        int exitCode = 0;
        try
        {
            if (mode == "0")
            {
                if (!hasRootPath || string.IsNullOrEmpty(rootPath))
                {
                    Console.WriteLine($"parametr {nameof(rootPath)} is empty");
                    exitCode = -1;
                }
                else
                {
                    Compress(includeCommercialMaterials, includeCreatedMaterials, rootPath, destPath!);
                }
            }

            if (mode == "1")
            {
                if (!hasArchivePath || string.IsNullOrEmpty(archivePath))
                {
                    Console.WriteLine($"parametr {nameof(archivePath)} is empty");
                    exitCode = -1;
                }
                else
                {
                    ExtractFile(archivePath!, destPath!);
                }
            }
            
           
        }
        catch(IOException exception) when (IsDiskFullException(exception))
        {
            Console.WriteLine(exception);
            exitCode = 112;
        }
        catch(Exception exception)
        {
            Console.WriteLine(exception);
            exitCode = -1;
        }
        finally
        {
            Environment.Exit(exitCode);
        }
    }

    static private void Compress(bool includeCommercialMaterials, bool includeCreatedMaterials, string rootPath, string archivePathDest)
    {
        // Both flags give "full-", commercial only gives "commercial-", created only gives
        // "created-", and neither leaves the prefix empty, so the folder name is then just the
        // local time in _datepattern form.
        var prefix = string.Empty;
        if (includeCommercialMaterials && includeCreatedMaterials)
            prefix = _fullPrefix;
        else if (includeCommercialMaterials && !includeCreatedMaterials)
            prefix = _commercialPrefix;
        else if (!includeCommercialMaterials && includeCreatedMaterials)
            prefix = _createdPrefix;

        var fullBackupPath = Path.Combine(archivePathDest, prefix + DateTime.Now.ToString(_datepattern));
            
        if (!Directory.Exists(fullBackupPath)) 
            Directory.CreateDirectory(fullBackupPath);

        fullBackupPath = Path.Combine(fullBackupPath, "backup.zip");
        var backupEntries = GetEntries(includeCommercialMaterials, includeCreatedMaterials, rootPath);

        // ZipArchiveMode.Create opens the file as a new file, so a second run with the same flags
        // in the same second, which reuses the folder, throws because backup.zip exists; the using
        // declaration disposes the archive when the method returns.
        using var zip = ZipFile.Open(fullBackupPath, ZipArchiveMode.Create);
        
        foreach (var path in backupEntries)
        {
            // Entry names are relative to rootPath with '/' separators, so rootPath\data\x.json is
            // stored as "data/x.json", which lets ExtractFile rebuild the same layout under its
            // destination.
            var entry = Path.GetRelativePath(rootPath, path).Replace('\\', '/');
            zip.CreateEntryFromFile(path, entry, CompressionLevel.Optimal);
        }
    }
    
    static private void ExtractFile(string archivePath, string destPath)
    {
        // The trailing separator makes the prefix test below exact: with destination C:\out, a
        // resolved entry C:\outside\a.txt does not start with "C:\out\" and is skipped.
        var destRoot = Path.TrimEndingDirectorySeparator(Path.GetFullPath(destPath)) + Path.DirectorySeparatorChar;
        using var archive = ZipFile.OpenRead(archivePath);
        foreach (ZipArchiveEntry entry in archive.Entries)
        {
            // An empty Name marks a directory entry. calvanex.info is backed up but never restored,
            // so the target's own copy is kept.
            if (entry.Name == _calvanexInfoName || string.IsNullOrEmpty(entry.Name))
                continue;
            
            // GetFullPath collapses ".." segments in the entry name, so the check after it
            // compares the real target location.
            var entryPath = Path.GetFullPath(Path.Combine(destPath, entry.FullName));
            if (!entryPath.StartsWith(destRoot, StringComparison.Ordinal)) continue;
            
            var dirPath = Path.GetDirectoryName(entryPath);
            // Parent folders are made here because directory entries are skipped above.
            if (!string.IsNullOrEmpty(dirPath))
                Directory.CreateDirectory(dirPath);

            // An existing file at the target is overwritten.
            entry.ExtractToFile(entryPath, true);
        }
    }

    static private IEnumerable<string> GetEntries(bool includeCommercialMaterials, bool includeCreatedMaterials, string rootPath)
    {
        // Files reach the zip in the order of the numbered blocks below; the returned names are
        // full paths, which Compress turns back into paths relative to rootPath.
        var nginxPath = Path.Combine(rootPath, "nginx-1.10.0");
        var nginexConf = Path.Combine(nginxPath, "conf/nginx.conf");
        var nginexTemplateConf = Path.Combine(nginxPath, "conf/nginx-template.conf");
        var nginexNodeTemplateConf = Path.Combine(nginxPath, "conf/nginx-node-template.conf");
        var nginexCertPath = Path.Combine(nginxPath, "conf/cert");
        
        // The three scans of data pass top = true and take only files directly in that folder,
        // while the other scans recurse. Missing directories add nothing, but the files in block
        // 13 are added without an existence check, so a missing one makes CreateEntryFromFile
        // throw and Main exits with -1.
        var fileEntries =
        
            /* 1 */ GetFileInfoEntries(Path.Combine(rootPath, "temp"), "data.backup")
            
            /* 2 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "data"), "*.scc", true))
            
            /* 3 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "data"), "*.json", true))
            
            /* 4 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "data"), "*.xml", true))
            
            
            /* 5 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "modules"), "Calvanex.edi"))
            
            /* 6 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "data", "postgres"), "postgresql.conf"))
            
            /* 7 */.Concat(GetCourses(includeCommercialMaterials, includeCreatedMaterials, rootPath))  
            
            /* 8 */.Concat(GetNormatives(includeCommercialMaterials, rootPath))   
            
            /* 9 */.Concat(GetTrainings(includeCommercialMaterials, includeCreatedMaterials, rootPath))
            
            /* 10 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "reports"), "*.xml"))
            
            /* 11 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "data", "protocols_store"), "*"))
            
            /* 12 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "Icons"), "*"))
            /* 13 */.Concat(
                        new[] {
                                 new FileInfo(nginexTemplateConf), 
                                 new FileInfo(nginexNodeTemplateConf), 
                                 new FileInfo(nginexConf), 
                                 new FileInfo(Path.Combine(rootPath, "modules", "Calvanex", "web.config")),
                                 new FileInfo(Path.Combine(rootPath, "JALNOTIX.Invoker.exe.config")),
                                 new FileInfo(Path.Combine(rootPath, "microservices", "Calvanex.Auth", "appsettings.json")),
                                 new FileInfo(Path.Combine(rootPath, "microservices", "Calvanex.Exam", "appsettings.json")),
                                 new FileInfo(Path.Combine(rootPath, "microservices", "Calvanex.Sink", "appsettings.json")),
                                 new FileInfo(Path.Combine(rootPath, "microservices", "Calvanex.Sub", "appsettings.json")),
                                 new FileInfo(Path.Combine(rootPath, "microservices", "Calvanex.Stat", "appsettings.json")),
                                 new FileInfo(Path.Combine(rootPath, "supervisor", "Config.json")),
                                 new FileInfo(Path.Combine(rootPath, "logs", _calvanexInfoName))
                               })
            
            /* 14 */.Concat(GetFileInfoEntries(nginexCertPath, "*"))
            
            /* 15 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "evidences"), "*"))
            
            /* 16 */.Concat(GetFileInfoEntries(Path.Combine(rootPath, "notification-templates"), "*"))
            ;
            
        return from x in fileEntries
               select x.FullName;
    }
    
    static IEnumerable<FileInfo> GetFileInfoEntries(string path, string pattern, bool top = false)
    {
        // A missing directory yields an empty list. top = true limits the search to the folder
        // itself, and the default false searches every subfolder; GetFiles runs when this method
        // is called, not when the result is enumerated.
        var source = new DirectoryInfo(path);
        var option = top? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;

        return source.Exists
               ? source.GetFiles(pattern, option)
               :new List<FileInfo>();
    }
    
    static IEnumerable<FileInfo> GetCourses(bool includeCommercialMaterials, bool includeCreatedMaterials, string rootPath)
    {
        // Course files (*.ecp, searched recursively under courses) are split by markers in the
        // full path. Commercial only keeps paths with none of the three markers, created only
        // keeps paths with any of them, both flags keep all, and neither flag returns nothing. The
        // test is a substring match on FullName, so a marker in any folder name on the path
        // counts.
        if(!includeCommercialMaterials && !includeCreatedMaterials)
            return new List<FileInfo>();

        var courses = GetFileInfoEntries(Path.Combine(rootPath, "courses"), "*.ecp");
        if(includeCommercialMaterials && includeCreatedMaterials)
            return courses;

        if(includeCommercialMaterials)
            return courses.Where(c => !c.FullName.Contains(PrefixCreatedByUser) 
                                  && !c.FullName.Contains(PrefixGeneratedByUser)
                                  && !c.FullName.Contains(PrefixGeneratedFromNormatives));

        if(includeCreatedMaterials)
            return courses.Where(c => c.FullName.Contains(PrefixCreatedByUser) 
                                      || c.FullName.Contains(PrefixGeneratedByUser)
                                      || c.FullName.Contains(PrefixGeneratedFromNormatives));

        throw new Exception("imposible situation");
    }

    static IEnumerable<FileInfo> GetNormatives(bool includeCommercialMaterials, string rootPath)
    {
        // Normatives depend only on the commercial flag, so a created-only backup has none.
        return includeCommercialMaterials
               ? GetFileInfoEntries(Path.Combine(rootPath, "normatives"), "*.enp")
               : new List<FileInfo>();
    }

    static IEnumerable<FileInfo> GetTrainings(bool includeCommercialMaterials, bool includeCreatedMaterials, string rootPath)
    {
        // Trainings (*.etp under courses) are split by PrefixCreatedByUser alone; the two
        // generated markers used for courses do not affect them.
        if(!includeCommercialMaterials && !includeCreatedMaterials)
            return new List<FileInfo>();

        var trainings = GetFileInfoEntries(Path.Combine(rootPath, "courses"), "*.etp");
        if(includeCommercialMaterials && includeCreatedMaterials)
            return trainings;

        if(includeCommercialMaterials)
            return trainings.Where(t => !t.FullName.Contains(PrefixCreatedByUser));

        if(includeCreatedMaterials)
            return trainings.Where(t => t.FullName.Contains(PrefixCreatedByUser));

        throw new Exception("imposible situation");
    }

    /// <summary>
    /// Fetches known possibilities to determine if IOException was a result of not enough space on disk.
    /// </summary>
    /// <param name="ex">
    /// Exception to check
    /// </param>
    /// <returns>Returns true if Exception indicates disk full situation and false if not.</returns>
    private static bool IsDiskFullException(IOException ex)
    {
        if (ex.HResult == HR_ERROR_DISK_FULL) // -2147024784 HRESULT Win32 code for disk full
        {
            return true;
        }

        //Not all "disk full exceptions" can be detected by HResult. n some cases we need an. analysis of the message tostring (message friendly error to user)
        if (MessageIndicatesDiskFull(ex.Message)
            || (ex.InnerException != null && MessageIndicatesDiskFull(ex.InnerException.Message)))
        {
            return true;
        }

        // Only the exception itself and its first InnerException are checked, so a disk-full cause
        // nested deeper ends in Main with -1.
        return false;
    }

    private static bool MessageIndicatesDiskFull(string message)
    {
        // Each phrase in _diskFullPhrases is tested as a case-insensitive ordinal substring, so
        // localized messages that contain one of them also count.
        return _diskFullPhrases.Any(phrase => message.Contains(phrase, StringComparison.OrdinalIgnoreCase));

    }
    /// <summary>
    /// These markers are matched as substrings of full course and training paths by GetCourses and
    /// GetTrainings.
    /// </summary>
    static private string PrefixCreatedByUser = "CreatedByUser";
    static private string PrefixGeneratedByUser = "GeneratedByUser";
    static private string PrefixGeneratedFromNormatives = "GeneratedFromNormatives";
    /// <summary>
    /// These prefixes begin the backup folder name chosen in Compress.
    /// </summary>
    static private string _fullPrefix = "full-";
    static private string _commercialPrefix = "commercial-";
    static private string _createdPrefix = "created-";
    /// <summary>
    /// Format for DateTime.Now in the backup folder name; it has second resolution and uses no
    /// characters that are invalid in paths.
    /// </summary>
    static private string _datepattern = "yyyy-MM-dd_HH-mm-ss";
    
    /// <summary>
    /// GetEntries backs this file up from logs, and ExtractFile skips any entry with this Name,
    /// whatever folder it is in.
    /// </summary>
    static private string _calvanexInfoName = "calvanex.info";
    private const int HR_ERROR_DISK_FULL = -2147024784;

    private static readonly string[] _diskFullPhrases = 
    {
        "No space left on device",
        "Недостаточно места",
        "Нет места"
    };
}
