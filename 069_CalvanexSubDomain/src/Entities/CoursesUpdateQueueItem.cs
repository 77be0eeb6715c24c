/*
 * Stored state of one courses update: the request sent, the downloaded zip path and its password
 * salt, the server reply, the current pipeline step, and the resulting catalog and course names.
 * Working folders sit beside the zip in a folder named after the item Id, with in for extracted
 * content and out for generated output. The zip password is built from the stored salt and the
 * reply's client id, so both must be set before extraction. The cleanup helpers delete the zip and
 * that folder and swallow any file-system errors.
 */
using Newtonsoft.Json;
using Calvanex.Package.Contracts.Courses;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Sub.Domain.Entities;

/// <summary>
/// Success and Failed are the terminal states. IsInProcess treats every other value as running.
/// Each step is named twice: by the work left to do (Start, Download, ...) and by the work
/// done (Created, Started, ...), which is what the queue code sets and reads. A zip archive item
/// (Offline) starts at Unzip; NothingToUpdate ends as Success.
/// </summary>
public enum CoursesUpdateQueueItemStatus
{
    Start,
    NotStarted = Start,
    Created = Start,
    Download,
    Started = Download,
    Unzip,
    Downloaded = Unzip,
    Offline = Unzip,
    GenerateCourses,
    Unzipped = GenerateCourses,
    UpdateCatalog,
    CoursesGenerated = UpdateCatalog,
    GenerateCcat,
    CatalogUpdated = GenerateCcat,
    RunUpdate,
    CcatGenerated = RunUpdate,
    AfterRunUpdate,
    Updated = AfterRunUpdate,
    Success,
    NothingToUpdate = Success,
    Failed
}

public class CoursesUpdateQueueItem : Entity<Guid>
{
    public string Request { get; set; }
    public string ZipPasswordSalt { get; set; }
    public string ZipFilePath { get; set; }
    public CourseDownloadRequestResponse Response { get; set; }
    public CoursesUpdateQueueItemStatus Status { get; set; }
    public DateTime? ZipDownloadEndTimestamp { get; set; }
    public DateTime? CoursesGenerationEndTimestamp { get; set; }
    public string CatalogFileName { get; set; }
    public string[] Courses { get; set; }
    public int? Error { get; set; }
    public Guid Seed { get; set; }
    public long Seq { get; set; }
    public string UserLoginRequestUpdate { get; set; }

    public string FetchOutDirectoryPath()
    {
        return FetchMainDirectory("out");
    }

    public string FetchInDirectoryPath()
    {
        return FetchMainDirectory("in");
    }

    private string FetchMainDirectory(string subDir = null)
    {
        // Both checks throw ArgumentNullException. For example, with ZipFilePath /data/dl/x.zip
        // and Id g, the result is /data/dl/g/out for subDir out and /data/dl/g when subDir is
        // omitted.
        if (string.IsNullOrWhiteSpace(ZipFilePath)) throw new ArgumentNullException(nameof(ZipFilePath));

        var dir = Path.GetDirectoryName(ZipFilePath);
        if (string.IsNullOrWhiteSpace(dir)) throw new ArgumentNullException("directory");

        return string.IsNullOrWhiteSpace(subDir) ? Path.Combine(dir, Id.ToString()) : Path.Combine(dir, Id.ToString(), subDir);
    }

    public static (string json, string salt, DateTime timestamp) MakeSerializedRequestPayload(
        string clientId, string clientVersion, string[] courses)
    {
        var now = DateTime.UtcNow;
        // Course names are deduplicated before sending, and Salt equals clientId; the returned
        // timestamp is the same UtcNow value that is serialized in the payload.
        var payload = new { clientId, clientVersion, timestamp = now, mode = 0, Salt = clientId, list = courses.Distinct().Select(c => new { name = c }).ToList() };
        return (json: JsonConvert.SerializeObject(payload), salt: payload.Salt, timestamp: now);
    }

    public string GetArchivePassword()
    {
        using var sha512 = SHA512.Create();
        // Computes SHA-512 over the UTF-8 salt followed by the client id and encodes it as Base64,
        // which always gives an 88-character string; this throws if Response is null.
        var bytes = Encoding.UTF8.GetBytes(ZipPasswordSalt + Response.ClientId);
        var hash = sha512.ComputeHash(bytes);

        return Convert.ToBase64String(hash);
    }

    public void RemoveZipArchiveAndMainDirectory()
    {
        // The main folder is removed only when a zip path exists, because its location is computed
        // from that path.
        if (!string.IsNullOrWhiteSpace(ZipFilePath))
        {
            DeleteFile(ZipFilePath);
            RemoveMainDirectory();
        }
    }

    public void RemoveMainDirectory()
    {
        if (string.IsNullOrWhiteSpace(ZipFilePath)) return;

        DeleteDirectory(FetchMainDirectory());
    }

    public bool IsInProcess()
    {
        return Status != CoursesUpdateQueueItemStatus.Success && Status != CoursesUpdateQueueItemStatus.Failed;
    }

    public bool IsSuccessful()
    {
        // True for every status except Failed, including items that are still in progress.
        return Status != CoursesUpdateQueueItemStatus.Failed;
    }

    private static void DeleteFile(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath)) return;

        try
        {
            if (File.Exists(filePath)) File.Delete(filePath);
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private static void DeleteDirectory(string directoryPath)
    {
        if (string.IsNullOrWhiteSpace(directoryPath)) return;

        try
        {
            if (Directory.Exists(directoryPath)) Directory.Delete(directoryPath, true);
        }
        catch (Exception)
        {
            // ignored
        }
    }
}
