/*
 * Worker entry for selection lists. Its circle marker shows the days passed and is colored by
 * status.
 */
namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public class SelectWorkerInfo : IButtonWithCircleInfo
    {
        private const string RequiredToPassColor = "rgb(255,147,43)";
        private const string ExpiredColor = "rgb(209,58,41)";

        /// <summary>
        /// Alias of WorkerId.
        /// </summary>
        public int Id
        {
            get { return WorkerId; }
        }
        public int WorkerId { get; set; }
        public string WorkerFullName { get; set; }
        public string DaysPassed { get; set; }
        public MonitoringStatus Status { get; set; }

        public string CircleText
        {
            get { return DaysPassed; }
        }
        public string CircleColor
        {
            get
            {
                // Only RequiredToPass and Expired get a color. PassedToday and NotRequiredToPass
                // return an empty string.
                switch (Status)
                {
                    case MonitoringStatus.RequiredToPass:
                        return RequiredToPassColor;
                    case MonitoringStatus.Expired:
                        return ExpiredColor;
                }

                return "";
            }
        }

        /// <summary>
        /// Lists that render items through ToString show the worker's full name.
        /// </summary>
        public override string ToString()
        {
            return WorkerFullName;
        }
    }
}
