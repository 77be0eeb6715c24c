/*
 * Package writer for prepared course folders. It drops system files, orders entries by their
 * seven-digit numeric prefix, and strips that prefix from stored names.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace Calvanex.Package.Implementation;

public class EcpCoursePreparedWriter : EcpCoursePackageWriter
{
    /// <summary>
    /// "0000012_intro.html" becomes "intro.html"; names without the seven digits and underscore
    /// stay unchanged.
    /// </summary>
    private static readonly Regex _pathConversionRegEx = new("^\\d{7}_(?<name>.+)$", RegexOptions.Compiled);
    private static readonly string[] _notAllowedFiles = {"thumbs.db", "desktop.ini"};

    public EcpCoursePreparedWriter(string fileName, int bufferSize, ICryptoTransformFactory cryptoTransformFactory, CancellationToken cancellationToken) : base(fileName, bufferSize, cryptoTransformFactory, cancellationToken)
    {
    }

    protected override string PreprocessPackageFileName(string name)
    {
        return _pathConversionRegEx.Replace(name, m => m.Groups["name"].ToString());
    }

    protected override ICollection<ZipArchiveEntry> GetFileFromDirectory(ICollection<ZipArchiveEntry> zipArchiveEntries)
    {
        return zipArchiveEntries
            .Where(f => !_notAllowedFiles.Contains(f.Name.ToLower()))
            .OrderBy(f => int.Parse(f.Name[..7]))
            .ToList();
    }
}
