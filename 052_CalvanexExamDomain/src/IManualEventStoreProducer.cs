/*
 * Passes one or more events, given as params, asynchronously.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface IManualEventStoreProducer
{
    Task ProduceAsync(params Event[] events);
}
