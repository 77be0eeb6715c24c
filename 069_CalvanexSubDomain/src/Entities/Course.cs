/*
 * Wraps an opened zip archive and the file stream beneath it, and finds entries by full path: the
 * course .info descriptor, files under course subfolders, scorm files, scorm data folders and
 * ticket entries. The file lookups drop entries with an empty Name, which are folder entries,
 * while FetchRootScormsData keeps only those. Dispose closes the archive before its stream.
 */
using System.IO.Compression;
using System.IO.Enumeration;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Calvanex.Package;
using Calvanex.Package.Contracts.Courses;

namespace Calvanex.Sub.Domain.Entities;

public class Course : IDisposable
{
    private readonly FileStream _baseStream;
    private readonly string _name;
    private readonly ZipArchive _zipArchive;

    public Course(FileStream baseStream, ZipArchive zipArchive, string name, string outPath)
    {
        _baseStream = baseStream;
        _zipArchive = zipArchive;
        _name = name;
        OutPath = outPath;
    }

    public string OutPath { get; }

    public ZipArchiveEntry FetchFirstEntry()
    {
        // Throws if the archive has no entries; the first entry is returned with no filtering, so
        // it may be a folder.
        return _zipArchive.Entries[0];
    }

    public Task<CourseInfo> FetchCourseInfo(IPackagePartDeserializer packagePartDeserializer,
        CancellationToken cancellationToken)
    {
        // Each ? matches exactly one character, so the name must be course/ plus seven characters,
        // an underscore and .info, for example course/abcdefg_.info; true makes it
        // case-insensitive.
        var infoFileEntry = _zipArchive.Entries.FirstOrDefault(e =>
            FileSystemName.MatchesSimpleExpression("course/???????_.info", e.FullName, true));

        if (infoFileEntry == null)
            throw new InvalidDataContractException($"File .info does not exists in directory [{_name}/course]");

        return packagePartDeserializer.DeserializeAsync<CourseInfo>(infoFileEntry, cancellationToken);
    }

    public ICollection<ZipArchiveEntry> FetchFromCourseDirectory(string subDirectory)
    {
        // The pattern has no anchors, so course/<subDirectory>/ may appear anywhere in the full
        // name, and subDirectory is read as regex text.
        var regex = new Regex("course/" + subDirectory + "/[\\w\\W\\s]+",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);
        return _zipArchive.Entries.Where(e => regex.IsMatch(e.FullName) && !string.IsNullOrWhiteSpace(e.Name))
            .ToList();
    }

    public ICollection<ZipArchiveEntry> FetchRootScorms()
    {
        var regex = new Regex("course/scorms/[\\w\\W\\s]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        return _zipArchive.Entries
            .Where(e => regex.IsMatch(e.FullName) && !string.IsNullOrWhiteSpace(e.Name) &&
                        !e.FullName.StartsWith("course/scorms/data/")).ToList();
    }

    public ICollection<string> FetchRootScormsData()
    {
        // Keeps folder entries exactly one level below data: course/scorms/data/pkg1/ matches, but
        // course/scorms/data/pkg1/a/ does not, because $ must follow the first trailing slash.
        var regex = new Regex(@"course/scorms/data/[^/]+/$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        return _zipArchive.Entries.Where(e => regex.IsMatch(e.FullName) && string.IsNullOrWhiteSpace(e.Name))
            .Select(e => e.FullName)
            .ToList();
    }

    public ICollection<ZipArchiveEntry> FetchScormsDataFrom(string directory)
    {
        var regex = new Regex(directory + "[\\w\\W\\s]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        return _zipArchive.Entries.Where(e => regex.IsMatch(e.FullName) && !string.IsNullOrWhiteSpace(e.Name))
            .ToList();
    }

    public bool HasTickets()
    {
        return _zipArchive.Entries.Any(e => e.FullName.StartsWith("tickets/"));
    }

    public ZipArchiveEntry FetchBGeneratorEntry()
    {
        return _zipArchive.Entries.FirstOrDefault(e =>
            FileSystemName.MatchesSimpleExpression("tickets/???????_.bgen", e.FullName, true));
    }

    public void Dispose()
    {
        _zipArchive.Dispose();
        _baseStream.Dispose();
    }
}
