namespace Calvanex.Supervisor.Domain.Entities
{
    /// <summary>
    /// One of the five services of the back end, built from the "path|port" settings rather than
    /// read from the Nodes table. The executable path is relative to the SDK directory.
    /// </summary>
    public class CalvanexMicroserviceProcess : CalvanexProcess
    {
        public string ExePath { get; set; }

        public static CalvanexMicroserviceProcess MakeCalvanexExamMicroserviceProcess(int port, string exePath) => Make("Calvanex.Exam", port, exePath);
        public static CalvanexMicroserviceProcess MakeCalvanexSinkMicroserviceProcess(int port, string exePath) => Make("Calvanex.Sink", port, exePath);
        public static CalvanexMicroserviceProcess MakeCalvanexAuthMicroserviceProcess(int port, string exePath) => Make("Calvanex.Auth", port, exePath);
        public static CalvanexMicroserviceProcess MakeCalvanexSubMicroserviceProcess(int port, string exePath) => Make("Calvanex.Sub", port, exePath);
        public static CalvanexMicroserviceProcess MakeCalvanexStatMicroserviceProcess(int port, string exePath) => Make("Calvanex.Stat", port, exePath);

        private static CalvanexMicroserviceProcess Make(string name, int port, string exePath)
        {
            return new CalvanexMicroserviceProcess { Id = name, Name = name, Port = port, ExePath = exePath, Type = "Microservice" };
        }
    }
}
