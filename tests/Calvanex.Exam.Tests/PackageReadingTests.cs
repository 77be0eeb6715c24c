/*
 * Writes a course package to a temporary .ecp file with the CoursePackage helper and reads it back
 * with EcpCoursePackageReader. The Course and Tickets partitions are opened separately, and each
 * entry is deserialized into its contract type with AsObjectAsync. xUnit builds a new instance for
 * each test, so each test has its own random path, which Dispose deletes afterwards.
 */
using Calvanex.Exam.Domain.Entities;
using Calvanex.Package;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Package.Contracts.Packages;
using Calvanex.Package.Implementation;
using Xunit;

namespace Calvanex.Exam.Tests;

/// <summary>
/// A package written by the library's writer, read the way the exam's course provider and ticket
/// generator read it: partitions by file name, files deserialized from their own offsets.
/// </summary>
public class PackageReadingTests : IDisposable
{
    private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ecp");

    [Fact]
    public async Task Partitions_GiveTheCourseInfoQuestionsAndTickets()
    {
        var ticketId = await CoursePackage.WriteAsync(_path);
        // The cast only picks the constructor overload that takes an ICryptoTransformFactory.
        ICoursePackageReader reader = new EcpCoursePackageReader((ICryptoTransformFactory)null);

        var course = await reader.OpenPartitionAsync(_path, PackagePartitionType.Course);
        var tickets = await reader.OpenPartitionAsync(_path, PackagePartitionType.Tickets);

        var info = await course.GetFile("/.info").AsObjectAsync<CourseInfo>();
        // Comparing tuples checks the id, version and code in one assert.
        Assert.Equal((ExamService.MaterialId, 5, "C-1"), (info.Id, info.Version, info.Code));
        var questions = course.GetDirectory("/questions").GetOnlyFiles();
        // Question files are named by question id. Both sides are sorted, so the order of the
        // directory listing does not matter.
        Assert.Equal(new[] { CoursePackage.Single.Id, CoursePackage.Multiple.Id }.OrderBy(e => e),
            questions.Select(e => Guid.Parse(e.Name)).OrderBy(e => e));
        var single = await questions.Single(e => e.Name == CoursePackage.Single.Id.ToString()).AsObjectAsync<CourseQuestion>();
        Assert.Equal(("2+2?", CourseAnswerType.Single, "4"), (single.Text, single.AnswerType, single.Answers.Single(a => a.IsCorrect).Text));
        // Images are keyed by file name, and each value is the stored Base64 text.
        Assert.Equal("AQID", single.Images["pic.png"]);
        var multiple = await questions.Single(e => e.Name == CoursePackage.Multiple.Id.ToString()).AsObjectAsync<CourseQuestion>();
        Assert.Empty(multiple.Images);

        // The service entry .info is not a ticket.
        var ticketFile = Assert.Single(tickets.GetOnlyFiles());
        var ticket = await ticketFile.AsObjectAsync<Ticket>();
        // The ticket id must be the one WriteAsync returned; the ticket is number 4 with 2
        // questions.
        Assert.Equal((ticketId, 4, 2), (ticket.Id, ticket.Number, ticket.Questions.Count));
        // Ticket parameters are kept as strings, so MaxErrors reads as "1".
        Assert.Equal("1", (await tickets.GetFile("/.info").AsObjectAsync<TicketsInfo>()).Params["MaxErrors"]);
    }

    public void Dispose() => File.Delete(_path);
}
