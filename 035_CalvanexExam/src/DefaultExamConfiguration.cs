/*
 * Exam settings object whose two paths, course directory and wait times are fixed once in the
 * constructor and read by the path providers and other services.
 */
using Calvanex.Exam.Domain;

namespace Calvanex.Exam
{
    public class DefaultExamConfiguration: IExamConfiguration
    {
        /// <summary>
        /// Values are stored exactly as passed; nulls, relative paths and zero or negative waits
        /// are not checked here.
        /// </summary>
        public DefaultExamConfiguration(
            string courseDirectoryPath,
            string calvanexEdiPath,
            string calvanexAatPath,
            int eventStoreConsumerWaitMilliseconds,
            int eventStoreProducerWaitMilliseconds
        )
        {
            CourseDirectoryPath = courseDirectoryPath;
            CalvanexEdiPath = calvanexEdiPath;
            CalvanexAatPath = calvanexAatPath;
            EventStoreConsumerWaitMilliseconds = eventStoreConsumerWaitMilliseconds;
            EventStoreProducerWaitMilliseconds = eventStoreProducerWaitMilliseconds;
        }

        public string CourseDirectoryPath { get; }
        
        public string CalvanexEdiPath { get; }
        
        public string CalvanexAatPath { get; }

        public int EventStoreConsumerWaitMilliseconds { get; }

        public int EventStoreProducerWaitMilliseconds { get; }
    }
}
