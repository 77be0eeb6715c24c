/*
 * Adds a record's time to an employee's running total for one topic of a material, after running
 * the course strategy it wraps. The topic total is fetched by employee, material Guid, version,
 * topic name, topic number, record timestamp and node. If none exists, it is created with the
 * course strategy's Material and a topic that is looked up or saved by name and number. Overlap
 * and clamping follow the course rules but use the topic's own last finish time, so the two totals
 * can diverge.
 */
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Extensions;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public class EmployeeActivityByTopicsAggregationStrategy
    : IAggregationStrategy {

    /// <summary>
    /// Its FetchMaterial result is read only after its AggregateAsync has run.
    /// </summary>
    private readonly IEmployeeActivityByCoursesAggregationStrategy _aggregationByCoursesStrategy;
    private readonly UserActivityTrackRecord _record;
    private readonly EmployeeActivityByTopicsPayload _payload;
    private readonly IUserActivityTrackRecordAggregationRepository _repository;
    private readonly IStatConfiguration _configuration;

    public EmployeeActivityByTopicsAggregationStrategy(
        IEmployeeActivityByCoursesAggregationStrategy aggregationByCoursesStrategy,
        UserActivityTrackRecord record,
        EmployeeActivityByTopicsPayload payload,
        IUserActivityTrackRecordAggregationRepository repository,
        IStatConfiguration configuration
    ) {

        _aggregationByCoursesStrategy = aggregationByCoursesStrategy;
        _record = record;
        _payload = payload;
        _repository = repository;
        _configuration = configuration;
    }

    public async Task AggregateAsync(CancellationToken cancellationToken) {

        // Course time is recorded first, even when topic aggregation is skipped below.
        await _aggregationByCoursesStrategy.AggregateAsync(cancellationToken);

        // A blank or whitespace topic name skips topic tracking, though the course total is
        // already saved.
        if(string.IsNullOrWhiteSpace(_payload.TopicName))
            return;

        var employeeActivityByTopics = await _repository.FetchActivityByTopicsAsync(
            _payload.EmployeeId,
            _payload.MaterialId,
            _payload.MaterialVersion,
            _payload.TopicName,
            _payload.TopicNumber,
            _record.Timestamp,
            _record.NodeId,
            cancellationToken
        );

        TimeSpan spentTime;

        if(employeeActivityByTopics is null) {
            // The Material comes from the course strategy instead of a fresh lookup, so both
            // totals share it. If that strategy resolved none, the topic total gets the Unknown
            // placeholder.
            employeeActivityByTopics = new EmployeeActivityByTopics {
                Timestamp = _record.Timestamp,
                UtcTimestamp = _record.UtcTimestamp,
                ClientId = _record.ClientId,
                ClientVersion = _record.ClientVersion,
                NodeId = _record.NodeId,
                EmployeeId = _payload.EmployeeId,
                Material = _aggregationByCoursesStrategy.FetchMaterial(),
                Topic = await FetchTopicAsync(
                    _payload.TopicName,
                    _payload.TopicNumber,
                    cancellationToken
                )
            };
        }

        // Same overlap rule as the course total, applied to this topic's own finish: last finish
        // 10:00, start 10:05, current 10:12 counts 7 minutes.
        if(_record.ClientStartTime > employeeActivityByTopics.LastClientFinishTime) {
            spentTime = _record.ClientCurrentTime - _record.ClientStartTime;
            employeeActivityByTopics.LastClientStartTime = _record.ClientStartTime;
        } else {
            // If the client time is earlier than the last finish, the difference is negative, and
            // the clamp below turns it into zero.
            spentTime = _record.ClientCurrentTime - employeeActivityByTopics.LastClientFinishTime;
        }

        // The same configured maximum applies as for the course total.
        spentTime = spentTime.FetchMax(_configuration.EmployeeActivityMaxDiffInMinutes);

        // Keeps the topic's finish time from moving backwards when records arrive out of order.
        if(_record.ClientCurrentTime > employeeActivityByTopics.LastClientFinishTime)
            employeeActivityByTopics.LastClientFinishTime = _record.ClientCurrentTime;

        employeeActivityByTopics.LastSpentTime = spentTime;
        employeeActivityByTopics.SpentTime += spentTime;

        await _repository.SaveAsync(employeeActivityByTopics, cancellationToken);
    }

    private async Task<Topic> FetchTopicAsync(
        string topicName,
        int topicNumber,
        CancellationToken cancellationToken
    ) {
        // The lookup receives only the name and number, so topics with equal name and number
        // resolve to one Topic row whatever the material.
        var topic = await _repository.FetchTopicAsync(topicName, topicNumber, cancellationToken);

        if(topic is not null)
            return topic;

        // A missing topic is created with the record's timestamps and saved before it is attached.
        topic = new Topic {
            Timestamp = _record.Timestamp,
            UtcTimestamp = _record.UtcTimestamp,
            Name = topicName,
            Number = topicNumber
        };

        await _repository.SaveAsync(topic, cancellationToken);

        return topic;
    }
}
