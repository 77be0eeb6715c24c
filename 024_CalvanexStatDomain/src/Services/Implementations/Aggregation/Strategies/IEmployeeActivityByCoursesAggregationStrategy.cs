/*
 * Course strategy contract that also exposes the resolved Material, read by the topic strategy
 * after the course step has run.
 */
using Calvanex.Stat.Domain.Entities;

namespace Calvanex.Stat.Domain.Services.Implementations.Aggregation.Strategies;

public interface IEmployeeActivityByCoursesAggregationStrategy
    : IAggregationStrategy {

    Material FetchMaterial();
}
