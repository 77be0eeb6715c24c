/*
 * Renders precompiled plugin views through InstalledProgram.Render, using models built inside each
 * test. Each test checks the HTML for the model's encoded values and for the ids, bindings and
 * links that the views' own scripts and forms depend on. Like the markup render tests, it shares
 * the collection's installed program, so the application is hosted only once across all of these
 * tests.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Cabinet.ViewModels;
using Calvanex.Debug.ViewModels;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Prepare.ViewModels;
using Calvanex.StudyFlows.ViewModels;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// A plugin's precompiled view rendered under Mono through the program's view (CalvanexCompiledView,
    /// the type registered under its path), with a view model of the test's own.
    /// </summary>
    [Collection("installed program")]
    public class PrecompiledViewRenderTests
    {
        /// <summary>
        /// Supplied by xUnit from the "installed program" collection and used by every test for
        /// rendering.
        /// </summary>
        private readonly InstalledProgram _program;

        public PrecompiledViewRenderTests(InstalledProgram program)
        {
            _program = program;
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var model = new IndexViewModel
            {
                Path = "/debug/<path>",
                Headers = new[] { new KeyValuePair<string, string>("X-Test-Header", "value & more") },
            };

            var html = _program.Render("/Calvanex.Debug/Views/DebugHeaders/Index.aspx", model);

            // The angle brackets in the path and the ampersand in the header value are
            // HTML-encoded in the output.
            Assert.Contains("<h1>/debug/&lt;path&gt;</h1>", html);
            Assert.Contains("<th style=\"text-align:left; padding-right: 20px;\">X-Test-Header</th>", html);
            Assert.Contains("<td>value &amp; more</td>", html);
        }

        [Fact]
        public void BackupSettingsForm_HasTheIdItsSaveScriptValidates()
        {
            var html = _program.Render("/Calvanex.ServerManagement/Views/Backup/Backup.ascx", new Calvanex.ServerManagement.ViewModels.BackupIndexViewModel());

            // Both the jQuery selector in the save script and the form's id must be present, so
            // that the selector finds this form.
            Assert.Contains("$('#backup-edit-form').valid()", html);
            Assert.Contains("id=\"backup-edit-form\"", html);
        }

        [Fact]
        public void LdapPermissionRulesList_NewRowHasTheKeysTheEditFormBinds()
        {
            // The empty select lists give the view everything it reads from GlobalModel without
            // adding any options.
            var html = _program.Render("/Calvanex.ServerManagement/Views/LdapPermissionRules/List.ascx", new Calvanex.ServerManagement.ViewModels.LdapPermissionRulesModel
            {
                CanManageLdapPermissions = true,
                GlobalModel = new Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel
                {
                    AllRoles = new SelectListItem[0],
                    AllPermissions = new SelectListItem[0],
                    AllNodes = new SelectListItem[0],
                    AccessLevels = new SelectListItem[0],
                },
            });

            Assert.Contains("data-bind=\"value: NodeId\"", html);
            Assert.Contains("data-bind=\"value: LdapGroupDN\"", html);
            // The new-row template serializes NodeId and LdapGroupDN as empty strings, under the
            // same keys the inputs above bind to.
            Assert.Contains("\"NodeId\":\"\"", html);
            Assert.Contains("\"LdapGroupDN\":\"\"", html);
        }

        [Fact]
        public void GroupSendToStudyFlow_PostsTheFormToTheSendAction()
        {
            var html = _program.Render("/Calvanex.Groups/Views/Group/SendToStudyFlow.ascx", new StudyFlowPackageUploadViewModel());

            // The form's action must end in /Group/SendToStudyFlow, and no mention of SyncFromLdap
            // may appear anywhere in the output.
            Assert.Contains("/Group/SendToStudyFlow\"", html);
            Assert.DoesNotContain("SyncFromLdap", html);
        }

        [Fact]
        public void GroupEdit_BindsTheExamSettingsSelectToTheDialogModel()
        {
            var html = _program.Render("/Calvanex.Groups/Views/Group/EditGroup.ascx", new Calvanex.Groups.ViewModels.GroupEditViewModel
            {
                Group = new Group(),
                AllExamSettings = new[] { new SelectListItem { Value = "3", Text = "Strict" } },
            });

            // The exam settings select must be bound to ExamSettingsId in the dialog's model.
            Assert.Contains("data-bind=\"value: ExamSettingsId\"", html);
        }

        [Fact]
        public void CabinetInstructionsItems_LinksEachInstructionWithTheSession()
        {
            var html = _program.Render("/Calvanex.Cabinet/Views/Cabinet/InstructionsItems.ascx", new InstructionsItemsViewModel
            {
                SessionId = 7,
                Items = new[] { new Instruction { Id = 5, Name = "Fire safety" } },
            });

            // Instruction 5 in session 7 gives the link path /ShowInstruction/Index/5?sessionId=7.
            Assert.Contains("/ShowInstruction/Index/5?sessionId=7\"", html);
        }

        [Fact]
        public void PrepareMobileApp_WithOnlyATrainingCode_WritesOnlyTheTrainingCodeBox()
        {
            var html = _program.Render("/Calvanex.Prepare/Views/Content/PartialShowMobileApp.ascx", new ContentShowMobileAppViewModel
            {
                CourseId = 12,
                CourseCode = "C-12",
                CourseFullName = "First aid",
                QRcodeTraining = "training-12",
            });

            // Only QRcodeTraining is set, so the training code box is written and no course code
            // box appears.
            Assert.Contains("<div id=\"qrcode-training-12\"></div>", html);
            Assert.DoesNotContain("qrcode-course-12", html);
        }
    }
}
