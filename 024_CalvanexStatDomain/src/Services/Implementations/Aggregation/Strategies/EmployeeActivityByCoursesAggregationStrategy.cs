/*
 * Adds the time covered by one track record to an employee's running total for a material version
 * and activity type. The total is fetched by employee, material Guid, version, type, record
 * timestamp and node; if none exists, it is created with a Material that is looked up or saved
 * from the payload. The added time is the part of the record's client interval not already
 * counted, clamped to the configured maximum. The resolved Material is exposed afterwards for the
 * topic strategy.
 */
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Extensions;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public class EmployeeActivityByCoursesAggregationStrategy
    : IEmployeeActivityByCoursesAggregationStrategy {

    private readonly UserActivityTrackRecord _record;
    private readonly EmployeeActivityByCoursesPayload _payload;
    private readonly EmployeeActivityByCoursesType _activityByCoursesType;
    private readonly IUserActivityTrackRecordAggregationRepository _repository;
    private readonly IStatConfiguration _configuration;

    /// <summary>
    /// Set during AggregateAsync and read by FetchMaterial.
    /// </summary>
    private Material? _material;

    public EmployeeActivityByCoursesAggregationStrategy(
        UserActivityTrackRecord record,
        EmployeeActivityByCoursesPayload payload,
        IUserActivityTrackRecordAggregationRepository repository,
        IStatConfiguration configuration
    ) {
        
        _record = record;
        _payload = payload;
        _repository = repository;
        _configuration = configuration;
        // Derived once from Source, so _record has to be assigned before this call.
        _activityByCoursesType = FetchActivityByCoursesType();
    }

    public async Task AggregateAsync(CancellationToken cancellationToken) {

        var employeeActivityByCourses = await _repository.FetchActivityByCoursesAsync(
            _payload.EmployeeId,
            _payload.MaterialId,
            _payload.MaterialVersion,
            _activityByCoursesType,
            _record.Timestamp,
            _record.NodeId,
            cancellationToken
        );

        TimeSpan spentTime;

        // A new total starts with zero SpentTime and a default LastClientFinishTime of
        // DateTime.MinValue, so any real start time takes the first branch below.
        if(employeeActivityByCourses is null) {
            employeeActivityByCourses = new EmployeeActivityByCourses {
                Timestamp = _record.Timestamp,
                UtcTimestamp = _record.UtcTimestamp,
                ClientId = _record.ClientId,
                ClientVersion = _record.ClientVersion,
                NodeId = _record.NodeId,
                EmployeeId = _payload.EmployeeId,
                Material = await FetchMaterialAsync(
                    _payload.MaterialId,
                    _payload.MaterialVersion,
                    cancellationToken
                ),
                Type = _activityByCoursesType
            };
        }

        // Material is nullable on the entity, so this can stay null, and FetchMaterial then
        // returns its placeholder.
        _material = employeeActivityByCourses.Material;

        // A start after the last counted finish means a non-overlapping session, so the full
        // interval counts. Example: last finish 10:00, start 10:05, current 10:12 gives 7 minutes.
        if(_record.ClientStartTime > employeeActivityByCourses.LastClientFinishTime) {
            spentTime = _record.ClientCurrentTime - _record.ClientStartTime;
            employeeActivityByCourses.LastClientStartTime = _record.ClientStartTime;
        } else {
            // On overlap, only the part after the last finish counts. Example: last finish 10:10,
            // current 10:12 gives 2 minutes; a current time of 10:08 gives minus 2, which FetchMax
            // turns into zero.
            spentTime = _record.ClientCurrentTime - employeeActivityByCourses.LastClientFinishTime;
        }

        // With a 30-minute maximum, a 45-minute interval adds only 30 minutes.
        spentTime = spentTime.FetchMax(_configuration.EmployeeActivityMaxDiffInMinutes);

        // The finish only moves forward, so an older, out-of-order record cannot rewind it.
        if(_record.ClientCurrentTime > employeeActivityByCourses.LastClientFinishTime)
            employeeActivityByCourses.LastClientFinishTime = _record.ClientCurrentTime;

        // LastSpentTime keeps only this record's share, while SpentTime accumulates every share.
        employeeActivityByCourses.LastSpentTime = spentTime;
        employeeActivityByCourses.SpentTime += spentTime;

        await _repository.SaveAsync(employeeActivityByCourses, cancellationToken);
    }

    /// <summary>
    /// Returns the Material resolved by the last AggregateAsync call, or an unsaved placeholder
    /// named Unknown if none was resolved.
    /// </summary>
    public Material FetchMaterial() => _material ?? new Material { Name = "Unknown" };

    private async Task<Material> FetchMaterialAsync(
        Guid materialId,
        int materialVersion,
        CancellationToken cancellationToken
    ) {
    
        // A stored material matching the payload's Guid and version is reused. Otherwise a new one
        // is built from the payload name and the record's timestamps and saved before it is
        // returned.
        var material = await _repository.FetchMaterialAsync(materialId, materialVersion, cancellationToken);

        if(material is not null)
            return material;

        material = new Material {
            Timestamp = _record.Timestamp,
            UtcTimestamp = _record.UtcTimestamp,
            Identity = _payload.MaterialId,
            Version = _payload.MaterialVersion,
            Name = _payload.MaterialName
        };

        await _repository.SaveAsync(material, cancellationToken);

        return material;
    }

    /// <summary>
    /// Only the two exam sources map to Exam; every other source, including the preparation sources
    /// the factory routes here, counts as Prepare.
    /// </summary>
    private EmployeeActivityByCoursesType FetchActivityByCoursesType() {
    
        switch(_record.Source) {

            case UserActivitySource.ExamTestTest:
            case UserActivitySource.ExamTestResult:
                return EmployeeActivityByCoursesType.Exam;

            default:
                return EmployeeActivityByCoursesType.Prepare;
        }
    }
}
