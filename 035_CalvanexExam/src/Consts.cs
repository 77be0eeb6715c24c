/*
 * Holds configuration key names and default values, with most keys built with nameof so each key's
 * text equals its constant's name.
 */
namespace Calvanex.Exam
{
    public class Consts
    {
        public const string DefaultConnection = nameof(DefaultConnection);
        public const string Urls = "URLS";
        public const string CourseDirectoryPath = nameof(CourseDirectoryPath);
        public const string DisableOneAttemptPerExamCheck = nameof(DisableOneAttemptPerExamCheck);
        public const string CalvanexEdiPath = nameof(CalvanexEdiPath);
        /// <summary>
        /// ProxyMarkTag is a placeholder token, and ProxyMark is a value that can stand in for it.
        /// </summary>
        public const string ProxyMark = "api-exam";
        public const string ProxyMarkTag = "{proxy-mark}";

        public const string StrictHttps = nameof(StrictHttps);
        
        public const string CalvanexAatPath = nameof(CalvanexAatPath);

        public const string EventStoreConsumerWaitMilliseconds = nameof(EventStoreConsumerWaitMilliseconds);

        public const string EventStoreProducerWaitMilliseconds = nameof(EventStoreProducerWaitMilliseconds);
        
        /// <summary>
        /// These defaults are relative paths, so where a path provider passes them through
        /// Path.GetFullPath they depend on the working directory.
        /// </summary>
        public const string CourseDirectoryPathDefault = "./../../courses";
        public const string CalvanexEdiPathDefault = "./../../modules/Calvanex/Calvanex.edi";

        public const string CalvanexAatPathDefault = "./../../modules/Calvanex/Calvanex.aat";

        /// <summary>
        /// 10000 ms gives a ten-second wait for both the consumer and the producer.
        /// </summary>
        public const int EventStoreConsumerWaitMillisecondsDefault = 10000;

        public const int EventStoreProducerWaitMillisecondsDefault = 10000;
    }
}
