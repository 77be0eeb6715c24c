using Calvanex.Exam.Domain.Entities;
using Calvanex.Package.Contracts;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Package.Contracts.Packages;
using Calvanex.Package.Implementation;

namespace Calvanex.Exam.Tests;

/// <summary>
/// Writes a course package (.ecp) with the package library's own writer, unencrypted: course info
/// and two questions in the course partition, tickets info and one ticket in the tickets partition.
/// </summary>
public static class CoursePackage
{
    public static readonly CourseQuestion Single = new()
    {
        Id = Guid.Parse("aaaaaaaa-0000-0000-0000-000000000001"),
        Text = "2+2?",
        Help = "help",
        AnswerType = CourseAnswerType.Single,
        Answers = new[] { new CourseQuestionAnswer { Id = 0, Text = "3" }, new CourseQuestionAnswer { Id = 1, Text = "4", IsCorrect = true } },
        Images = new Dictionary<string, string> { ["pic.png"] = Convert.ToBase64String(new byte[] { 1, 2, 3 }) }
    };

    public static readonly CourseQuestion Multiple = new()
    {
        Id = Guid.Parse("aaaaaaaa-0000-0000-0000-000000000002"),
        Text = "Even numbers?",
        Help = "help",
        AnswerType = CourseAnswerType.Multiple,
        Answers = new[]
        {
            new CourseQuestionAnswer { Id = 0, Text = "2", IsCorrect = true },
            new CourseQuestionAnswer { Id = 1, Text = "3" },
            new CourseQuestionAnswer { Id = 2, Text = "4", IsCorrect = true }
        },
        Images = new Dictionary<string, string>()
    };

    public static async Task<Guid> WriteAsync(string path)
    {
        var info = new CourseInfo(ExamService.MaterialId, 5, DateTime.Now, "C-1", "Course", CourseSource.CreatedByUser,
            MaterialType.Course, Array.Empty<CourseAreaReference>());
        var ticketsInfo = new TicketsInfo();
        ticketsInfo.Params["MaxErrors"] = "1";
        ticketsInfo.Params["QuestionsInTicket"] = "2";
        var ticket = new TicketDto { Id = Guid.NewGuid(), Number = 4, Questions = new List<Guid> { Single.Id, Multiple.Id } };

        await using var writer = new EcpCoursePackageWriter(path, 4096, null, CancellationToken.None);
        await writer.WriteObjectAsync(PackagePartitionType.Common, "/.info", info);
        await writer.WriteObjectAsync(PackagePartitionType.Common, "/questions/" + Single.Id, Single);
        await writer.WriteObjectAsync(PackagePartitionType.Common, "/questions/" + Multiple.Id, Multiple);
        await writer.FinalizePartitionAsync(PackagePartitionType.Common);
        await writer.WriteObjectAsync(PackagePartitionType.Exam, "/.info", ticketsInfo);
        await writer.WriteObjectAsync(PackagePartitionType.Exam, ticket.Id.ToString(), ticket);
        return ticket.Id;
    }
}
