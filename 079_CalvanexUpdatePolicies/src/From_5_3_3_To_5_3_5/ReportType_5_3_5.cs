/*
 * The same members and values as the 5.3.3 report types, 1 to 8, kept as a separate type for the
 * 5.3.5 step.
 */
namespace Calvanex.UpdatePolicies.From_5_3_3_To_5_3_5
{
    public enum ReportType_5_3_5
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
