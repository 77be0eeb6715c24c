/*
 * Checks, for one view of each listed plugin, that the fixture's module has that plugin registered
 * and that CalvanexApplication.PrecompiledData maps the view's path to the expected type. Each row
 * gives the plugin's short name, a view path under /Calvanex.<plugin>/Views/ and the full name of
 * the type expected under that path. The test resolves the plugin through InstalledProgram.Plugin,
 * looks the path up in the precompiled table, then compares the found type's full name and its
 * assembly's name. Nothing is rendered here, so these rows never start the hosting and schema
 * setup that Render performs on its first call.
 */
using System;
using Calvanex.Core;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// Each view plugin of the installation: loaded by the module's PluginCollector from
    /// modules/Calvanex.&lt;Area&gt;/ through the plugin factory its assembly names, and its views, loaded from
    /// Calvanex.&lt;Area&gt;.Views.dll beside it, registered in CalvanexApplication.PrecompiledData under their
    /// paths (a row a part: the plugin, one view path and the view's type).
    /// </summary>
    [Collection("installed program")]
    public class PluginViewsTests
    {
        /// <summary>
        /// The installed program shared by the collection; the plugin lookup and the precompiled
        /// table both depend on the module and plugins it registered when it was constructed.
        /// </summary>
        private readonly InstalledProgram _program;

        public PluginViewsTests(InstalledProgram program)
        {
            _program = program;
        }

        /// <summary>
        /// In every row, the type name follows from the path. For example,
        /// /Calvanex.Debug/Views/DebugHeaders/Index.aspx becomes
        /// Calvanex.Debug.Views.DebugHeaders.IndexPage: the slashes turn into dots, and the
        /// extension becomes the suffix Page for .aspx or UserControl for .ascx. The Briefing.Intro
        /// row has a plugin name that contains a dot, and that name stays whole in the path, in the
        /// context name and in the assembly name.
        /// </summary>
        [Theory]
        [InlineData("Debug", "/Calvanex.Debug/Views/DebugHeaders/Index.aspx", "Calvanex.Debug.Views.DebugHeaders.IndexPage")]
        [InlineData("Auth", "/Calvanex.Auth/Views/AuthUser/Index.aspx", "Calvanex.Auth.Views.AuthUser.IndexPage")]
        [InlineData("Analytics", "/Calvanex.Analytics/Views/AnswerStatistics/QuestionsStatistics.aspx", "Calvanex.Analytics.Views.AnswerStatistics.QuestionsStatisticsPage")]
        [InlineData("Instructors", "/Calvanex.Instructors/Views/Instructors/Edit.ascx", "Calvanex.Instructors.Views.Instructors.EditUserControl")]
        [InlineData("AdvertsSchedule", "/Calvanex.AdvertsSchedule/Views/Advert/Index.aspx", "Calvanex.AdvertsSchedule.Views.Advert.IndexPage")]
        [InlineData("Placements", "/Calvanex.Placements/Views/Placement/Edit.ascx", "Calvanex.Placements.Views.Placement.EditUserControl")]
        [InlineData("BriefingsSchedule", "/Calvanex.BriefingsSchedule/Views/Schedule/Index.aspx", "Calvanex.BriefingsSchedule.Views.Schedule.IndexPage")]
        [InlineData("LmsIntegration", "/Calvanex.LmsIntegration/Views/LmsIntegrationSettings/Index.aspx", "Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage")]
        [InlineData("Prepare", "/Calvanex.Prepare/Views/StHome/Index.aspx", "Calvanex.Prepare.Views.StHome.IndexPage")]
        [InlineData("Test", "/Calvanex.Test/Views/Exam/Prepare.aspx", "Calvanex.Test.Views.Exam.PreparePage")]
        [InlineData("Splash", "/Calvanex.Splash/Views/Splash/Index.aspx", "Calvanex.Splash.Views.Splash.IndexPage")]
        [InlineData("Exam", "/Calvanex.Exam/Views/Test/Test.aspx", "Calvanex.Exam.Views.Test.TestPage")]
        [InlineData("Internship", "/Calvanex.Internship/Views/Internship/Index.aspx", "Calvanex.Internship.Views.Internship.IndexPage")]
        [InlineData("Subdivisions", "/Calvanex.Subdivisions/Views/Subdivision/List.aspx", "Calvanex.Subdivisions.Views.Subdivision.ListPage")]
        [InlineData("ShowIncident", "/Calvanex.ShowIncident/Views/ShowIncident/Index.aspx", "Calvanex.ShowIncident.Views.ShowIncident.IndexPage")]
        [InlineData("CoursesCreator", "/Calvanex.CoursesCreator/Views/CreateCourse/Index.aspx", "Calvanex.CoursesCreator.Views.CreateCourse.IndexPage")]
        [InlineData("CoursesManager", "/Calvanex.CoursesManager/Views/GeneratorTests/Index.aspx", "Calvanex.CoursesManager.Views.GeneratorTests.IndexPage")]
        [InlineData("MaterialsManagement", "/Calvanex.MaterialsManagement/Views/ScormCourses/Index.aspx", "Calvanex.MaterialsManagement.Views.ScormCourses.IndexPage")]
        [InlineData("Normative", "/Calvanex.Normative/Views/NormativeTest/Index.aspx", "Calvanex.Normative.Views.NormativeTest.IndexPage")]
        [InlineData("ReportGenerator", "/Calvanex.ReportGenerator/Views/Private/Model.ascx", "Calvanex.ReportGenerator.Views.Private.ModelUserControl")]
        [InlineData("ReportManager", "/Calvanex.ReportManager/Views/ReportManager/Index.ascx", "Calvanex.ReportManager.Views.ReportManager.IndexUserControl")]
        [InlineData("Results", "/Calvanex.Results/Views/Results/WorkerInfoDialog.ascx", "Calvanex.Results.Views.Results.WorkerInfoDialogUserControl")]
        [InlineData("Appointments", "/Calvanex.Appointments/Views/Appointment/Index.aspx", "Calvanex.Appointments.Views.Appointment.IndexPage")]
        [InlineData("Activity", "/Calvanex.Activity/Views/Report/Report.aspx", "Calvanex.Activity.Views.Report.ReportPage")]
        [InlineData("Competition", "/Calvanex.Competition/Views/CompetitionSettings/CompetitionSettingsForm.ascx", "Calvanex.Competition.Views.CompetitionSettings.CompetitionSettingsFormUserControl")]
        [InlineData("StudyFlows", "/Calvanex.StudyFlows/Views/StudyFlow/Index.aspx", "Calvanex.StudyFlows.Views.StudyFlow.IndexPage")]
        [InlineData("Groups", "/Calvanex.Groups/Views/Group/Index.aspx", "Calvanex.Groups.Views.Group.IndexPage")]
        [InlineData("Profile", "/Calvanex.Profile/Views/ManageProfile/Index.aspx", "Calvanex.Profile.Views.ManageProfile.IndexPage")]
        [InlineData("Monitoring", "/Calvanex.Monitoring/Views/Monitoring/Index.aspx", "Calvanex.Monitoring.Views.Monitoring.IndexPage")]
        [InlineData("LocalClusterManagement", "/Calvanex.LocalClusterManagement/Views/LocalClusterManagement/Index.aspx", "Calvanex.LocalClusterManagement.Views.LocalClusterManagement.IndexPage")]
        [InlineData("ServerManagement", "/Calvanex.ServerManagement/Views/SmtpSettings/Index.aspx", "Calvanex.ServerManagement.Views.SmtpSettings.IndexPage")]
        [InlineData("Companies", "/Calvanex.Companies/Views/Company/Index.aspx", "Calvanex.Companies.Views.Company.IndexPage")]
        [InlineData("Professions", "/Calvanex.Professions/Views/Profession/Index.aspx", "Calvanex.Professions.Views.Profession.IndexPage")]
        [InlineData("Workers", "/Calvanex.Workers/Views/Worker/Index.aspx", "Calvanex.Workers.Views.Worker.IndexPage")]
        [InlineData("Programs", "/Calvanex.Programs/Views/Incidents/Index.aspx", "Calvanex.Programs.Views.Incidents.IndexPage")]
        [InlineData("ShiftBriefing", "/Calvanex.ShiftBriefing/Views/Shift/Index.aspx", "Calvanex.ShiftBriefing.Views.Shift.IndexPage")]
        [InlineData("PreshiftBriefing", "/Calvanex.PreshiftBriefing/Views/PreshiftBriefing/EnterNumber.aspx", "Calvanex.PreshiftBriefing.Views.PreshiftBriefing.EnterNumberPage")]
        [InlineData("ShowInstruction", "/Calvanex.ShowInstruction/Views/ShowBriefing/Index.aspx", "Calvanex.ShowInstruction.Views.ShowBriefing.IndexPage")]
        [InlineData("Cabinet", "/Calvanex.Cabinet/Views/Cabinet/Briefings.aspx", "Calvanex.Cabinet.Views.Cabinet.BriefingsPage")]
        [InlineData("Briefing.Intro", "/Calvanex.Briefing.Intro/Views/View/Select.aspx", "Calvanex.Briefing.Intro.Views.View.SelectPage")]
        [InlineData("Archive", "/Calvanex.Archive/Views/Archive/Reports.aspx", "Calvanex.Archive.Views.Archive.ReportsPage")]
        [InlineData("Employees", "/Calvanex.Employees/Views/Employee/Edit.ascx", "Calvanex.Employees.Views.Employee.EditUserControl")]
        public void InstalledPlugin_IsLoadedAndItsViewsRegistered(string plugin, string path, string viewType)
        {
            // Plugin uses Single, so the lookup throws when no plugin, or more than one, has this
            // PluginName; that fails the row before any assertion runs.
            var module = _program.Plugin(plugin);
            // For the row "Debug", the plugin's context name must be "Calvanex.Debug".
            Assert.Equal("Calvanex." + plugin, module.Context.Name);

            Type registered;
            // On a miss, TryGetValue leaves registered null; the message names the missing path,
            // and the lines after this one run only when a type was found.
            Assert.True(CalvanexApplication.PrecompiledData.TryGetValue(path, out registered), path + " is not registered");
            Assert.Equal(viewType, registered.FullName);
            // The view type must come from the plugin's own views assembly, for example
            // Calvanex.Debug.Views for the Debug row.
            Assert.Equal("Calvanex." + plugin + ".Views", registered.Assembly.GetName().Name);
        }
    }
}
