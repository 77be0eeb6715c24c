using Calvanex.Package;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Package.Contracts.Packages;
using Calvanex.Package.Implementation;
using Calvanex.Sub.Domain.Entities;
using Xunit;

namespace Calvanex.Sub.Tests;

/// <summary>
/// The package library's writer, and the wait before a course download.
/// </summary>
public class CoursePackageTests
{
    [Fact]
    public async Task Unencrypted_package_keeps_the_files_written_after_a_stream_and_after_the_tickets_catalogue()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ecp");
        try
        {
            var info = new TicketsInfo { Params = { ["MaxErrors"] = "1" } };
            using var body = new MemoryStream();
            ProtoBuf.Serializer.Serialize(body, info);
            await using (var writer = new EcpCoursePackageWriter(path, 4096, null, CancellationToken.None))
            {
                await writer.WriteObjectAsync(PackagePartitionType.Tickets, "/.info", info);
                await writer.FinalizePartitionAsync(PackagePartitionType.Tickets);
                await writer.WriteStreamAsync(PackagePartitionType.Course, body, "/a");
                await writer.WriteObjectAsync(PackagePartitionType.Course, "/b", info);
            }

            var reader = new EcpCoursePackageReader((ICryptoTransformFactory)null);
            var course = await reader.OpenPartitionAsync(path, PackagePartitionType.Course);
            var tickets = await reader.OpenPartitionAsync(path, PackagePartitionType.Tickets);
            Assert.Equal("1", (await course.GetFile("/a").AsObjectAsync<TicketsInfo>()).Params["MaxErrors"]);
            Assert.Equal("1", (await course.GetFile("/b").AsObjectAsync<TicketsInfo>()).Params["MaxErrors"]);
            Assert.Equal("1", (await tickets.GetFile("/.info").AsObjectAsync<TicketsInfo>()).Params["MaxErrors"]);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Download_waits_while_the_estimated_completion_is_ahead()
    {
        var now = DateTime.UtcNow;
        var response = new CourseDownloadRequestResponse { Timestamp = now, EstimatedTime = 60000 };

        Assert.False(response.WaitIfNeededAsync(now).IsCompleted);
    }
}
