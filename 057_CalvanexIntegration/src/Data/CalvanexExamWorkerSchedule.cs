namespace Calvanex.Integration.Data
{
    /// <summary>
    /// Спискок ссылок на экзамены по сотруднику
    /// </summary>
    public class CalvanexExamWorkerSchedule
    {
        public string WorkerName { get; set; }

        public CalvanexExamLink[] Exams { get; set; }
    }
}
