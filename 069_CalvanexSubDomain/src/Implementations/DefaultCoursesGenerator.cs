/*
 * Builds output course packages for a courses-update queue item from the files in its input
 * directory. GenerateAsync fetches distribution info for a client id, ensures the output directory
 * exists and starts one task per input file. Files ending ".etp" or ".etp.zip" have their first
 * zip entry copied unchanged, while the others are rewritten through an ICoursePackageWriter into
 * a common partition and, when tickets exist, an exam partition. Each task records progress in a
 * generated-state repository keyed by file path and queue item id, so files already marked
 * generated are skipped on a rerun. A static semaphore limits actual generation to four runs at
 * once.
 */
using Calvanex.Package;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Package.Contracts.Packages;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;
using System.IO.Compression;
using System.Text;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultCoursesGenerator : ICoursesGenerator
{
    private readonly ICoursePackageWriterFactory _coursePackageWriterFactory;
    private readonly IDistributionInfoProvider _distributionInfoProvider;
    private readonly ITicketGeneratorFactory _ticketGeneratorFactory;
    private readonly IPackagePartDeserializer _packagePartDeserializer;
    private readonly ICourseGeneratedStatesRepositoryFactory _courseGeneratedStatesRepositoryFactory;
    private readonly ICourseOutFilePathTransformer _courseOutFilePathTransformer;
    private readonly ISubConfiguration _configuration;
    /// <summary>
    /// Static, so the limit of four is shared by every instance in the process; the state lookups
    /// before WaitAsync are not limited by it.
    /// </summary>
    private static readonly SemaphoreSlim _sem = new(4, 4);

    public DefaultCoursesGenerator(
        ICoursePackageWriterFactory coursePackageWriterFactory,
        IDistributionInfoProvider distributionInfoProvider,
        ITicketGeneratorFactory ticketGeneratorFactory,
        IPackagePartDeserializer packagePartDeserializer,
        ICourseGeneratedStatesRepositoryFactory courseGeneratedStatesRepositoryFactory,
        ICourseOutFilePathTransformer courseOutFilePathTransformer,
        ISubConfiguration configuration)
    {
        _coursePackageWriterFactory = coursePackageWriterFactory;
        _distributionInfoProvider = distributionInfoProvider;
        _ticketGeneratorFactory = ticketGeneratorFactory;
        _packagePartDeserializer = packagePartDeserializer;
        _courseGeneratedStatesRepositoryFactory = courseGeneratedStatesRepositoryFactory;
        _courseOutFilePathTransformer = courseOutFilePathTransformer;
        _configuration = configuration;
    }

    public async Task GenerateAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
    {
        var distributionInfo = await
            _distributionInfoProvider.FetchAsync(cancellationToken);

        // The same client id bytes go to the package writer of every generated course.
        var clientId = distributionInfo.GetDistributionIdAsBytes();

        var tasks = new List<Task>();
        var outDirectoryPath = coursesUpdateQueueItem.FetchOutDirectoryPath();

        if (!Directory.Exists(outDirectoryPath))
            Directory.CreateDirectory(outDirectoryPath);

        // Returns full paths; any path containing "catalog.json" anywhere, even in a directory
        // name, is excluded.
        var courses = FetchCourses(coursesUpdateQueueItem);
        foreach (var course in courses)
        {
            tasks.Add(course.EndsWith(".etp") || course.EndsWith(".etp.zip")
               ? GenerateAsync(
                   course,
                   coursesUpdateQueueItem,
                   () => CopyTrainingAsync(course, coursesUpdateQueueItem, cancellationToken),
                   cancellationToken)
               : GenerateAsync(
                   course,
                   coursesUpdateQueueItem,
                   () => GenerateCourseAsync(course, coursesUpdateQueueItem, clientId, cancellationToken),
                   cancellationToken));
        }

        // If any task fails, WhenAll rethrows after all tasks end, and the end timestamp is then
        // not set.
        await Task.WhenAll(tasks);
        coursesUpdateQueueItem.CoursesGenerationEndTimestamp = DateTime.UtcNow;
    }

    private static string[] FetchCourses(CoursesUpdateQueueItem coursesUpdateQueueItem)
        => Directory
        .GetFiles(coursesUpdateQueueItem.FetchInDirectoryPath())
        .Where(f => !f.Contains("catalog.json"))
        .ToArray();

    /// <summary>
    /// courseName is the full input path, so generated-state rows are keyed by path plus queue item
    /// id.
    /// </summary>
    private async Task GenerateAsync(
        string courseName,
        CoursesUpdateQueueItem coursesUpdateQueueItem,
        Func<Task> generateAsync,
        CancellationToken cancellationToken)
    {
        // Yielding returns control to the foreach loop at once, so every file's task is started
        // before any of them does its repository work.
        await Task.Yield();

        var repository = _courseGeneratedStatesRepositoryFactory.Make();
        var courseGeneratedState = await repository
            .FetchAsync(courseName, coursesUpdateQueueItem.Id, cancellationToken)
            .ConfigureAwait(false);

        if (courseGeneratedState is not null && courseGeneratedState.IsGenerated)
            return;

        // IsGenerated is set to true only after generateAsync completes without throwing, so a
        // failed or cancelled file stays unmarked and a later run retries it.
        if (courseGeneratedState is null)
        {
            courseGeneratedState = new CourseGeneratedState
            {
                CourseName = courseName,
                CoursesUpdateMessageId = coursesUpdateQueueItem.Id,
                Timestamp = DateTime.UtcNow
            };

            await repository
                .AddAsync(courseGeneratedState, cancellationToken)
                .ConfigureAwait(false);
        }

        // Cancellation while waiting throws before a slot is taken; once taken, the finally block
        // always gives the slot back, even on failure.
        await _sem.WaitAsync(cancellationToken);
        try
        {
            await generateAsync();
        }
        finally
        {
            _sem.Release();
        }

        courseGeneratedState.IsGenerated = true;
        await repository.UpdateAsync(courseGeneratedState, cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Opens the input file and its zip archive, whose entry names are read with the cp866 code
    /// page, and hands both to Course, which the caller must dispose; if the archive can't be
    /// opened, the stream is closed here and the exception rethrown.
    /// </summary>
    private Course MakeCourseToRead(
        string courseZipPath,
        CoursesUpdateQueueItem coursesUpdateQueueItem)
    {
        var courseFileName = Path.GetFileName(courseZipPath);
        // Replace removes every ".zip" in the name, not only the suffix: "a.zip.b.zip" becomes
        // "a.b", and "x.etp.zip" becomes "x.etp".
        if (courseFileName.EndsWith(".zip"))
            courseFileName = courseFileName.Replace(".zip", "");

        var courseOutPath = Path.Combine(coursesUpdateQueueItem.FetchOutDirectoryPath(), courseFileName);
        var stream = File.OpenRead(courseZipPath);
        try
        {
            var archive = new ZipArchive(stream, ZipArchiveMode.Read, true, Encoding.GetEncoding("cp866"));
            return new Course(
                stream,
                archive,
                courseFileName,
                _courseOutFilePathTransformer.Transform(courseOutPath));
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Writes the first archive entry unchanged to the output path.
    /// </summary>
    private async Task CopyTrainingAsync(
        string courseZipPath,
        CoursesUpdateQueueItem coursesUpdateQueueItem,
        CancellationToken cancellationToken)
    {
        var course = MakeCourseToRead(courseZipPath, coursesUpdateQueueItem);
        try
        {
            // File.OpenWrite does not truncate an existing file, so deleting first keeps a shorter
            // new file from leaving old trailing bytes.
            EnsureOutFileDoesNotExist(course.OutPath);

            await using var reader = course.FetchFirstEntry().Open();
            await using var writer = File.OpenWrite(course.OutPath);
            await reader.CopyToAsync(writer, _configuration.GenerationBufferSize, cancellationToken)
                .ConfigureAwait(false);
        }
        finally
        {
            // The reader and writer using-declarations end with the try block, so they are closed
            // before the course is disposed here.
            course.Dispose();
        }
    }

    /// <summary>
    /// Writes the common partition in a fixed order (info, description, topics, questions, docs,
    /// pdf, root scorms with their data, trainings, itrainings), finalizes it, and only then writes
    /// the optional exam partition.
    /// </summary>
    private async Task GenerateCourseAsync(
        string courseZipPath,
        CoursesUpdateQueueItem coursesUpdateQueueItem,
        byte[] clientId,
        CancellationToken cancellationToken)
    {
        var course = MakeCourseToRead(courseZipPath, coursesUpdateQueueItem);
        try
        {
            var courseInfo = await course.FetchCourseInfo(_packagePartDeserializer, cancellationToken)
                .ConfigureAwait(false);
            // The info written to the package always carries activationNumber "1", whatever the
            // source contained.
            courseInfo.Params["activationNumber"] = 1.ToString();

            EnsureOutFileDoesNotExist(course.OutPath);

            await using var writer = _coursePackageWriterFactory.Make(course.OutPath, clientId, cancellationToken);
            await writer.WriteObjectAsync(PackagePartitionType.Common, "/.info", courseInfo).ConfigureAwait(false);
            await WriteCourseDirectoryAsync(course, "description", writer).ConfigureAwait(false);
            // The topics entries are kept because the ticket step below deserializes the same
            // entries again as topics.
            var topicsEntries = course.FetchFromCourseDirectory("topics");
            await WriteCourseDirectoryAsync("topics", topicsEntries, writer).ConfigureAwait(false);
            await WriteCourseDirectoryAsync(course, "questions", writer).ConfigureAwait(false);
            await WriteCourseDirectoryAsync(course, "docs", writer).ConfigureAwait(false);
            await WriteCourseDirectoryAsync(course, "pdf", writer).ConfigureAwait(false);

            var rootScorms = course.FetchRootScorms();
            // Scorm data directories are written only when at least one root scorm exists.
            if (rootScorms.Count > 0)
            {
                foreach (var scorm in rootScorms)
                    await writer.WriteFileAsync(PackagePartitionType.Common, scorm, "/scorms/" + scorm.Name)
                        .ConfigureAwait(false);

                var scormsData = course.FetchRootScormsData();
                if (scormsData.Count > 0)
                    foreach (var scormData in scormsData)
                    {
                        var scormDataName = FetchCourseNameFromScormDataDirectory(scormData);
                        var scormDataEntries = course.FetchScormsDataFrom(scormData);

                        await writer.WriteDirectoryAsync(
                            PackagePartitionType.Common,
                            scormDataEntries,
                            scormData,
                            "/scorms/data/" + scormDataName);
                    }
            }

            await WriteCourseDirectoryAsync(course, "trainings", writer);
            await WriteCourseDirectoryAsync(course, "itrainings", writer);

            // The common partition is closed before any exam-partition writes.
            await writer.FinalizePartitionAsync(PackagePartitionType.Common);

            if (course.HasTickets())
            {
                var ticketsGenerator = 
                    await _ticketGeneratorFactory.MakeAsync(course.FetchBGeneratorEntry(), cancellationToken);

                // Returning here still runs the finally block; the package then holds only the
                // common partition.
                if (topicsEntries.Count == 0 || ticketsGenerator == null)
                    return;

                await writer.WriteObjectAsync(PackagePartitionType.Exam, "/.info", ticketsGenerator.GetInfo());
                await WriteGeneratorAsync(ticketsGenerator, writer);

                var topics = await FetchTopicsAsync(topicsEntries, cancellationToken);

                // Each ticket is stored under its Id as the entry name.
                foreach (var ticket in ticketsGenerator.GenerateTickets(topics))
                    await writer.WriteObjectAsync(PackagePartitionType.Exam, ticket.Id.ToString(), ticket);
            }
        }
        finally
        {
            course.Dispose();
        }
    }

    private static void EnsureOutFileDoesNotExist(string outPath)
    {
        if (File.Exists(outPath))
            File.Delete(outPath);
    }

    private static ValueTask WriteCourseDirectoryAsync(
        Course course,
        string targetDirectoryName,
        ICoursePackageWriter writer)
    {
        var entries = course.FetchFromCourseDirectory(targetDirectoryName);
        return WriteCourseDirectoryAsync(targetDirectoryName, entries, writer);
    }

    /// <summary>
    /// An empty collection writes nothing, so no empty directory appears in the package. Entries
    /// are read from "course/&lt;name&gt;/" and written under "/&lt;name&gt;", e.g. "course/docs/"
    /// goes to "/docs".
    /// </summary>
    private static ValueTask WriteCourseDirectoryAsync(
        string targetDirectory,
        ICollection<ZipArchiveEntry> entries,
        ICoursePackageWriter writer)
    {
        if (entries.Count == 0)
            return ValueTask.CompletedTask;

        return new ValueTask(
            writer.WriteDirectoryAsync(PackagePartitionType.Common, entries, "course/" + targetDirectory + "/", "/"
                + targetDirectory));
    }

    /// <summary>
    /// Takes the last non-empty path segment: "course/scorms/data/abc/" gives "abc".
    /// </summary>
    private static string FetchCourseNameFromScormDataDirectory(string path)
        => path.Split('/', StringSplitOptions.RemoveEmptyEntries).Last();

    private static async Task WriteGeneratorAsync(
        ITicketsGenerator ticketsGenerator,
        ICoursePackageWriter writer)
    {
        await using var stream = ticketsGenerator.OpenGeneratorDocument();
        await writer.WriteStreamAsync(PackagePartitionType.Exam, stream, "/.bgen");
    }

    /// <summary>
    /// Deserializes the entries one at a time, keeping their order in the returned list.
    /// </summary>
    private async Task<IList<TopicDto>> FetchTopicsAsync(
        ICollection<ZipArchiveEntry> entries,
        CancellationToken cancellationToken)
    {
        var topics = new List<TopicDto>();
        foreach (var e in entries)
        {
            var topic = await _packagePartDeserializer.DeserializeAsync<TopicDto>(e, cancellationToken);
            topics.Add(topic);
        }

        return topics;
    }
}
