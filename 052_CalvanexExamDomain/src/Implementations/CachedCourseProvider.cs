/*
 * Loads course packages into a process-wide cache keyed by the resolved file path. GetAsync
 * resolves the path and returns a cached entry when present. Otherwise it builds a package reader
 * from the distribution id, opens the course and tickets partitions in parallel, and assembles a
 * CachedCourse from their info files and file lists. The cache is static, so every instance shares
 * it, and nothing here removes entries.
 */
using System.Collections.Concurrent;
using Calvanex.Package;
using Calvanex.Package.Dtos;
using Calvanex.Package.Implementation;

namespace Calvanex.Exam.Domain.Implementations;

public class CachedCourseProvider : ICachedCourseProvider
{
    private readonly ICoursePathProvider _courseDirectoryPathProvider;
    private readonly IDistributionInfoProvider _distributionInfoProvider;
    /// <summary>
    /// The concurrency level is four times the processor count (32 on an 8-core machine) and the
    /// initial capacity is 500 entries.
    /// </summary>
    private static readonly ConcurrentDictionary<string, CachedCourse> _courseCache = new(
        4 * Environment.ProcessorCount, //4 потока на ядро макс
        500
    );

    public CachedCourseProvider(
        ICoursePathProvider courseDirectoryPathProvider,
        IDistributionInfoProvider distributionInfoProvider
    )
    {
        _distributionInfoProvider = distributionInfoProvider;
        _courseDirectoryPathProvider = courseDirectoryPathProvider;
    }

    public async Task<CachedCourse> GetAsync(string filename)
    {
        var filepath = _courseDirectoryPathProvider.Get(filename);
        // The key is the resolved path, so two file names that resolve to the same path share one
        // entry.
        if (_courseCache.TryGetValue(filepath, out var cachedCourse))
        {
            return cachedCourse;
        }
        
        // The distribution info and the reader with its CryptoService are created only on a cache
        // miss.
        var distributionInfo = await _distributionInfoProvider.GetAsync().ConfigureAwait(false);
        var reader = new EcpCoursePackageReader(new CryptoService(distributionInfo.GetDistributionIdAsBytes()));
        
        // Both partition reads start before either is awaited, and both use the same reader.
        var questionsDirAndCourseInfoTask = GetQuestionsDirAndCourseInfo(filepath, reader);
        var ticketsDirectoryAndTicketInfoTask = GetTicketsDirectoryAndTicketInfoAsync(filepath, reader);

        await Task.WhenAll(
            questionsDirAndCourseInfoTask,
            ticketsDirectoryAndTicketInfoTask
        ).ConfigureAwait(false);

        // Result does not block here because WhenAll has already completed both tasks; a failure
        // in either is rethrown by the await above, so nothing is cached.
        var (questionsDirectory, courseInfo) = questionsDirAndCourseInfoTask.Result;
        var (ticketsDirectory, maxErrors, questionsInTicket) = ticketsDirectoryAndTicketInfoTask.Result;

        var course = new CachedCourse
        {
            MaxErrors = maxErrors,
            Version = courseInfo.Version,
            QuestionsInTicket = questionsInTicket,
            Tickets = ticketsDirectory.GetOnlyFiles(),
            Questions = questionsDirectory.GetOnlyFiles(),
            IsQuestionnaire = courseInfo.IsQuestionnaire
        };

        // When two calls miss on the same path at once, both build a course; TryAdd keeps the
        // entry stored first, and this call still returns its own instance.
        _courseCache.TryAdd(filepath, course);
        return course;
    }

    private async Task<(PackageDirectory QuestionsDirectory, CourseInfo CourseInfo)> GetQuestionsDirAndCourseInfo(
        string filepath,
        ICoursePackageReader reader
    )
    {
        var courseDirectory = await reader.OpenPartitionAsync(filepath, PackagePartitionType.Course)
            .ConfigureAwait(false);
        var courseInfo = await courseDirectory
            .GetFile("/.info")
            .AsObjectAsync<CourseInfo>()
            .ConfigureAwait(false);

        return (courseDirectory.GetDirectory("/questions"), courseInfo);
    }

    private async Task<(PackageDirectory TicketsDirectory, int MaxErrors, int QuestionsInTicket)> GetTicketsDirectoryAndTicketInfoAsync(
        string filepath,
        ICoursePackageReader reader
    )
    {
        var ticketsDirectory = await reader.OpenPartitionAsync(filepath, PackagePartitionType.Tickets);
        var ticketsInfoFile = ticketsDirectory.GetFile("/.info");

        // A tickets partition without /.info yields 0 for both MaxErrors and QuestionsInTicket.
        if (ticketsInfoFile == null)
        {
            return (ticketsDirectory, default, default);
        }
        
        var ticketsInfo = await ticketsInfoFile
            .AsObjectAsync<TicketsInfo>()
            .ConfigureAwait(false);
        // A missing or non-integer value falls back to 0; for example, "abc" fails int.TryParse
        // and gives 0.
        if (!ticketsInfo.Params.TryGetValue("MaxErrors", out var maxErrorsAsString) ||
            !int.TryParse(maxErrorsAsString, out var maxErrors))
        {
            maxErrors = 0;
        }

        if (!ticketsInfo.Params.TryGetValue("QuestionsInTicket", out var questionsInTicketAsString) ||
            !int.TryParse(questionsInTicketAsString, out var questionsInTicket))
        {
            questionsInTicket = 0;
        }

        return (ticketsDirectory, maxErrors, questionsInTicket);
    }
}
