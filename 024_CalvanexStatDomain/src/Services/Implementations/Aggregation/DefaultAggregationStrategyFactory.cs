/*
 * Builds the strategy chain that aggregates a single track record. The record's Source selects a
 * course strategy, a course-then-topic strategy or a no-op, and its JSON Payload is deserialized
 * into the matching payload type, with the no-op used when that yields null. When the
 * configuration flag is on, a heatmap decorator wraps the chosen strategy. A commit decorator then
 * wraps the outermost layer, so every chain returned by Make marks its record aggregated once the
 * inner steps finish without throwing.
 */
using Newtonsoft.Json;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;
using Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation;

public class DefaultAggregationStrategyFactory
    : IAggregationStrategyFactory {

    private readonly IStatConfiguration _configuration;

    public DefaultAggregationStrategyFactory(IStatConfiguration configuration) => _configuration = configuration;

    public IAggregationStrategy Make(
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {
        
        // The inner strategy is built first. Because the heatmap layer runs its inner strategy
        // before its own work and the commit layer runs last, the commit follows all other saves.
        var strategy = MakeAggregationStrategy(record, repository);

        return new CommitAggregationStrategyDecorator(
            _configuration.IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy
                ? MakeDemoMouseMovementsHeatmapsBySourceAggregationStrategy(
                    strategy,
                    record,
                    repository
                ) : strategy,
            record,
            repository
        );
    }

    private IAggregationStrategy MakeAggregationStrategy(
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        // Any source not listed here, including Prepare, gets the no-op, yet the commit decorator
        // in Make still flags the record as aggregated.
        switch(record.Source) {

            // Document and theme-question views carry topic data, so their time counts both per
            // course and per topic.
            case UserActivitySource.PrepareContentShowDocs:
            case UserActivitySource.PrepareContentShowThemeQuestions:

                return MakeEmployeeActivityByCoursesAndByThemesStrategy(record, repository);

            // These sources are aggregated only at the course level.
            case UserActivitySource.PrepareContentShowThemes:
            case UserActivitySource.PrepareExpressTestOnCourseTest:
            case UserActivitySource.PrepareExpressTestOnCourseResult:
            case UserActivitySource.PrepareExamingTest:
            case UserActivitySource.PrepareExamingResult:
            case UserActivitySource.ExamTestTest:
            case UserActivitySource.ExamTestResult:

                return MakeEmployeeActivityByCoursesStrategy(record, repository);

            case UserActivitySource.Prepare:
            default:
                return new EmptyAggregationStrategy();
        }
    }

    private IAggregationStrategy MakeEmployeeActivityByCoursesStrategy(
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        var payload = FetchPayload<EmployeeActivityByCoursesPayload>(record.Payload);

        // Null when Payload is missing, malformed or the JSON literal null; the record then falls
        // back to the no-op instead of failing the batch.
        if(payload is null)
            return new EmptyAggregationStrategy();

        return new EmployeeActivityByCoursesAggregationStrategy(
            record,
            payload,
            repository,
            _configuration
        );

    }

    private IAggregationStrategy MakeEmployeeActivityByCoursesAndByThemesStrategy(
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        var payload = FetchPayload<EmployeeActivityByTopicsPayload>(record.Payload);

        if(payload is null)
            return new EmptyAggregationStrategy();

        // The topic strategy runs this course strategy first and reuses the Material it resolves.
        // Both therefore receive the same record and payload, which works because the topic
        // payload derives from the course payload.
        var aggregationByCoursesStrategy = new EmployeeActivityByCoursesAggregationStrategy(
            record,
            payload,
            repository,
            _configuration
        );

        // The topic strategy is returned as the outer layer, so a single AggregateAsync call
        // updates both totals.
        return new EmployeeActivityByTopicsAggregationStrategy(
            aggregationByCoursesStrategy,
            record,
            payload,
            repository,
            _configuration
        );
    }

    private static IAggregationStrategy MakeDemoMouseMovementsHeatmapsBySourceAggregationStrategy(
        IAggregationStrategy strategy,
        UserActivityTrackRecord record,
        IUserActivityTrackRecordAggregationRepository repository
    ) {

        // The extended payload may deserialize to null; the decorator then only runs the wrapped
        // strategy.
        return new DemoMouseMovementsHeatmapsBySourceAggregationStrategyDecorator(
            strategy,
            record,
            FetchPayload<DemoMouseMovementsHeatmapBySourceExtendedPayload>(record.ExtendedPayload),
            repository
        );
    }

    /// <summary>
    /// Every deserialization exception is swallowed, and the method returns null. The
    /// null-forgiving operator only silences the warning: a null string makes Json.NET throw
    /// ArgumentNullException, which this catch handles.
    /// </summary>
    private static TPayload? FetchPayload<TPayload>(string? payload)
        where TPayload : class {
        
        try {
            return JsonConvert.DeserializeObject<TPayload>(payload!);
        } catch {
            return default;
        }
    }
}
