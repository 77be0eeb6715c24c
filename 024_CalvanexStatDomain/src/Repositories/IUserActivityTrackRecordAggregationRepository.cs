/*
 * Groups the lookups an aggregation run needs for each record. It fetches unaggregated records by
 * batch size, and activity, material, topic and heatmap rows by their keys, and each of these
 * lookups may return null.
 */
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Domain.Repositories;

/// <summary>
/// Reads and stages the writes of one aggregation run; CommitAsync saves them.
/// </summary>
public interface IUserActivityTrackRecordAggregationRepository {

    Task<List<UserActivityTrackRecord>> FetchUnAggregatedAsync(int batchSize, CancellationToken cancellationToken);

    /// <summary>
    /// Keyed by employee, material id and version, activity type, timestamp and node, and the
    /// topics lookup adds the topic name and number.
    /// </summary>
    Task<EmployeeActivityByCourses?> FetchActivityByCoursesAsync(
        Guid employeeId,
        Guid materialId,
        int materialVersion,
        EmployeeActivityByCoursesType type,
        DateTime timestamp,
        Guid nodeId,
        CancellationToken cancellationToken);

    Task<Material?> FetchMaterialAsync(Guid materialId, int materialVersion, CancellationToken cancellationToken);

    Task<Topic?> FetchTopicAsync(string topicName, int topicNumber, CancellationToken cancellationToken);

    Task<EmployeeActivityByTopics?> FetchActivityByTopicsAsync(
        Guid employeeId,
        Guid materialId,
        int materialVersion,
        string topicName,
        int topicNumber,
        DateTime timestamp,
        Guid nodeId,
        CancellationToken cancellationToken);

    Task<DemoMouseMovementsHeatmapBySource?> FetchDemoMouseMovementsHeatmapBySourceAsync(
        UserActivitySource source,
        int windowsHeight,
        int windowsWidth,
        Guid nodeId,
        CancellationToken cancellationToken);

    void Update(UserActivityTrackRecord entity);

    /// <summary>
    /// Only entities deriving from Entity&lt;long&gt; can be saved through it, and it returns a
    /// ValueTask rather than a Task.
    /// </summary>
    ValueTask SaveAsync<TEntity>(TEntity entity, CancellationToken cancellationToken)
        where TEntity : Entity<long>;

    Task CommitAsync(CancellationToken cancellationToken);

    void Clear();
}
