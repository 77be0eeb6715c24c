/*
 * Exposes a course directory, two further paths, and the event store consumer and producer waits
 * in milliseconds.
 */
namespace Calvanex.Exam.Domain;

public interface IExamConfiguration
{
    string CourseDirectoryPath { get; }

    string CalvanexEdiPath { get; }
    string CalvanexAatPath { get; }
    int EventStoreConsumerWaitMilliseconds { get; }
    int EventStoreProducerWaitMilliseconds { get; }
}
