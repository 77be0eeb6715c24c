using System.IO.Compression;
using System.Text;
using Calvanex.Package.Contracts;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Tests;

/// <summary>
/// An update archive as the update server hands it out: a zip locked with the queue item's own
/// archive password, holding catalog.json and two course packages (course/???????_.info, a
/// protobuf CourseInfo of the package library, and a description file).
/// </summary>
public static class CourseArchive
{
    public static readonly string[] Courses = { "PSB1012.ecp.zip", "PSB1021.ecp.zip" };

    public static void Write(string path, string clientId, string salt)
    {
        var password = new CoursesUpdateQueueItem
        {
            ZipPasswordSalt = salt,
            Response = new CourseDownloadRequestResponse { ClientId = clientId }
        }.GetArchivePassword();

        using var zip = new Ionic.Zip.ZipFile { Password = password };
        zip.AddEntry("catalog.json", Encoding.UTF8.GetBytes(SubService.Catalog));
        foreach (var course in Courses)
            zip.AddEntry(course, CoursePackage(course[..7]));
        zip.Save(path);
    }

    private static byte[] CoursePackage(string code)
    {
        var info = new CourseInfo(Guid.NewGuid(), 2, DateTime.UtcNow, code, "Course " + code,
            CourseSource.Commercial, MaterialType.Courses, Array.Empty<CourseAreaReference>());
        using var ms = new MemoryStream();
        using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            using (var entry = archive.CreateEntry($"course/{code}_.info").Open())
                ProtoBuf.Serializer.Serialize(entry, info);
            using (var writer = new StreamWriter(archive.CreateEntry("course/description/index.html").Open()))
                writer.Write("<p>" + code + "</p>");
        }
        return ms.ToArray();
    }
}
