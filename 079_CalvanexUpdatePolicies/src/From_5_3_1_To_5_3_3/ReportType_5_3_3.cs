/*
 * Report kinds for the 5.3.3 step: the 5.3.1 values 1 to 7, plus PreparationMonitoringProtocol as
 * 8.
 */
namespace Calvanex.UpdatePolicies.From_5_3_1_To_5_3_3
{
    public enum ReportType_5_3_3
    {
        Report = 1,
        Protocol = 2,
        ProfilesReport = 3,
        ProfilesProtocol = 4,
        PrepareProtocol = 5,
        BriefingIntroReport = 6,
        StudyFlowReport = 7,
        PreparationMonitoringProtocol = 8
    }
}
