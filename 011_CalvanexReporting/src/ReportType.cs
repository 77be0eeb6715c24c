namespace Calvanex.Reporting
{
    /// <summary>
    /// Numbering starts at 1, so 0 is never a named type; ReportMapping stores these numbers, so do
    /// not renumber.
    /// </summary>
    public enum ReportType
    {
        Report = 1,
        Protocol = 2,
        ProfilesReport = 3,
        ProfilesProtocol = 4,
        PrepareProtocol = 5,
        BriefingIntroReport = 6,
        StudyFlowReport = 7,
        PreparationMonitoringProtocol = 8,
        EmployeeTrainingRequest = 9,
        Custom = 10,
        Xlsx = 11,
        TrainingRequestTemplate = 12,
        BriefingResult = 13,
        // Named by the report lookup (user reports); its stored number is not known from the code.
        UserReport = 14
    }
}
