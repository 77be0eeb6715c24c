/*
 * Report kinds for the 5.3.1 step, numbered from 1, so no member has the value 0.
 */
namespace Calvanex.UpdatePolicies.From_5_3_0_To_5_3_1
{
    public enum ReportType_5_3_1
    {
        Report = 1,
        Protocol = 2,
        ProfilesReport = 3,
        ProfilesProtocol = 4,
        PrepareProtocol = 5,
        BriefingIntroReport = 6,
        StudyFlowReport = 7
    }
}
