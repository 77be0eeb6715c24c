/*
 * Builds a material info list for a courses update from the files in the item's out folder.
 * Distribution info is fetched once, and its id bytes serve as the client id for every reader.
 * Files ending in .etp are read as trainings and all others as courses. All reads run at the same
 * time, and the results keep the order of the files.
 */
using Calvanex.Package;
using Calvanex.Package.Contracts;
using Calvanex.Package.Contracts.Courses;
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultMaterialsInfoProvider : IMaterialsInfoProvider
{
    private readonly ICoursePackageReaderFactory _coursePackageReaderFactory;
    private readonly ITrainingPackageReaderFactory _trainingPackageReaderFactory;
    private readonly IDistributionInfoProvider _distributionInfoProvider;

    public DefaultMaterialsInfoProvider(ICoursePackageReaderFactory coursePackageReaderFactory,
        ITrainingPackageReaderFactory trainingPackageReaderFactory, IDistributionInfoProvider distributionInfoProvider)
    {
        _coursePackageReaderFactory = coursePackageReaderFactory;
        _trainingPackageReaderFactory = trainingPackageReaderFactory;
        _distributionInfoProvider = distributionInfoProvider;
    }

    public async Task<ICollection<MaterialInfo>> FetchAsync(CoursesUpdateQueueItem coursesUpdateQueueItem,
        CancellationToken cancellationToken)
    {
        var mainOutPath = coursesUpdateQueueItem.FetchOutDirectoryPath();
        var distributionInfo = await _distributionInfoProvider.FetchAsync(cancellationToken);
        var clientId = distributionInfo.GetDistributionIdAsBytes();

        var result = new List<Task<MaterialInfo>>();
        // Only top-level files are read. The .etp test is case-sensitive, so a file ending in .ETP
        // goes through the course reader.
        foreach (var filePath in Directory.GetFiles(mainOutPath, "*", SearchOption.TopDirectoryOnly))
            result.Add(filePath.EndsWith(".etp")
                ? FetchTrainingInfoAsync(filePath, clientId, cancellationToken)
                : FetchCourseInfoAsync(filePath, clientId, cancellationToken));

        // If any read fails, WhenAll throws and no list is returned; once it completes, t.Result
        // does not block.
        await Task.WhenAll(result);

        return result.Select(t => t.Result).ToList();
    }

    private async Task<MaterialInfo> FetchCourseInfoAsync(string filePath, byte[] clientId,
        CancellationToken cancellationToken)
    {
        // Yield makes the method return its task at once, so the loop starts every read before any
        // reader is created.
        await Task.Yield();

        var reader = _coursePackageReaderFactory.Make(filePath, clientId, cancellationToken);

        CourseInfo courseInfo;
        try
        {
            courseInfo = await reader.FetchInfoAsync<CourseInfo>().ConfigureAwait(false);

            return courseInfo.ToMaterialInfo();
        }
        finally
        {
            // The reader is disposed even when reading fails; the null check covers a factory that
            // returns null.
            if (reader != null) await reader.DisposeAsync();
        }
    }

    private async Task<MaterialInfo> FetchTrainingInfoAsync(string filePath, byte[] clientId,
        CancellationToken cancellationToken)
    {
        await Task.Yield();

        var reader = _trainingPackageReaderFactory.Make(filePath, clientId, cancellationToken);

        TrainingInfo trainingInfo;
        try
        {
            trainingInfo = await reader.FetchInfoAsync<TrainingInfo>().ConfigureAwait(false);

            return trainingInfo.ToMaterialInfo();
        }
        finally
        {
            if (reader != null) await reader.DisposeAsync();
        }
    }
}
