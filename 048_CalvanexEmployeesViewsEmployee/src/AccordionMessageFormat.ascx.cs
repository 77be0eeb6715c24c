/*
 * Writes one script block into the page that defines two client-side functions:
 * convertMessagesForAccordionModal turns an employee save or import result into a nested array of
 * accordion entries, and formatMessage puts a count into a title template. The control has no
 * markup of its own. FrameworkInitialize installs __RenderTree as the render delegate.
 * __RenderTree then alternates fixed JavaScript text with localized title strings read from
 * resource properties each time it renders.
 */
using Calvanex.I18N;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace Calvanex.Employees.Views.Employee
{
	/// <summary>
	/// View user control whose whole output is the script written by __RenderTree.
	/// __BuildControlTree adds no child controls, so any new output has to be added as further
	/// writes in __RenderTree.
	/// </summary>
	public class AccordionMessageFormatUserControl : ViewUserControl
	{
		/// <summary>
		/// Static, so one value is shared by every instance in the application domain. The first
		/// constructor call sets it to true, and it stays true from then on.
		/// </summary>
		private static bool __initialized;

		/// <summary>
		/// Static field shared by all instances. FrameworkInitialize passes it, with offset 0, to
		/// SetStringResourcePointer.
		/// </summary>
		private static object @__stringResource;

		/// <summary>
		/// The getter and setter both go straight to the static __autoHandlers field, so a value
		/// set through one instance is seen by every other instance.
		/// </summary>
		[Obsolete]
		protected override int AutoHandlers
		{
			get { return @__autoHandlers; }

			set { @__autoHandlers = value; }
		}

		private static int @__autoHandlers;

		/// <summary>
		/// Records the control's application-relative path, which the framework uses to resolve
		/// relative URLs inside the control against the Views/Employee folder. It also raises the
		/// shared initialization flag.
		/// </summary>
		public AccordionMessageFormatUserControl()
		{
			AppRelativeVirtualPath = "~/Views/Employee/AccordionMessageFormat.ascx";
			// Only the first instance finds the flag false and sets it. Every later instance sees
			// true and skips the block.
			if (!__initialized)
			{
				__initialized = true;
			}
		}

		/// <summary>
		/// Shortcut to the HttpApplication handling the current request, read through Context every
		/// time it is accessed.
		/// </summary>
		protected HttpApplication ApplicationInstance
		{
			get { return Context.ApplicationInstance; }
		}

		/// <summary>
		/// Casts the request's profile to DefaultProfile on every read. If the site is configured
		/// with a different profile type, the cast throws InvalidCastException.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
		}

		/// <summary>
		/// Produces the control's entire output in one pass over __output. Each localized title is
		/// written between two literal chunks, so it lands inside a single-quoted JavaScript string
		/// passed to formatMessage.
		/// </summary>
		void __RenderTree(HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			// Opens the script and the converter. The single id counter is shared by top-level
			// entries and their sub-items, so every node in the tree gets a distinct id. For
			// example, 3 successes plus failures in two categories give the success entry id 0,
			// the failure group id 1, and its two sub-items ids 2 and 3. When SuccessfullyCount is
			// positive, the caller's success title is used if it is truthy; otherwise the default
			// written next is used.
			__output.Write(@"<script type=""text/javascript"">
    function convertMessagesForAccordionModal(result, successfullyMessageTitle, failedMessageTitle) {
        var messages = [];
        var failed = [];
        var id = 0;

        if (result.SuccessfullyCount > 0) {
            if (successfullyMessageTitle) {
                messages.push({ id: id++, title: formatMessage(successfullyMessageTitle, result.SuccessfullyCount) });
            } else {
                messages.push({
                    id: id++,
                    title: formatMessage('");

			// Default success title. formatMessage replaces its {0} with SuccessfullyCount, so a
			// template such as 'Imported {0}' with a count of 5 becomes 'Imported 5'.
			__output.Write(Calvanex.I18N.Calvanex.Employee.EmployeesImportSuccessMessage);

			// Closes the success branch. If nothing succeeded and FailedCount is exactly 0, one
			// entry with empty subItems is pushed. Its title is the next resource used as is,
			// without formatMessage, so that text is not expected to hold {0}.
			__output.Write("', result.SuccessfullyCount)\n                });\n            }\n        } else if (result.FailedCount == 0) {\n            failed = {\n                id: id++,\n                title: '");

			// Title shown when the result reports neither successes nor failures.
			__output.Write(Calvanex.I18N.Calvanex.Employee.NoOneEmlpoyeeInData);

			// The failure branch runs only when FailedCount is positive, and it can run alongside
			// the success entry. failed is rebuilt here with empty subItems, so nothing from the
			// zero-count branch carries over. A truthy caller failure title takes precedence over
			// the default written next.
			__output.Write("',\n                subItems: []\n            };\n\n            messages.push(failed);\n        }\n\n        if (result.FailedCount > 0) {\n            if (failedMessageTitle) {\n                failed = { id: id++, title: formatMessage(failedMessageTitle, result.FailedCount), subItems: [] };\n            } else {\n                failed = {\n                    id: id++,\n                    title: formatMessage('");

			// Default failure-group title, formatted with FailedCount.
			__output.Write(Calvanex.I18N.Calvanex.Employee.ReportEmployeeImportFromLdapErrors);

			// From here on, each failure category follows one pattern. The category is skipped
			// when it is missing or its Count is 0. Otherwise it becomes a sub-item whose title
			// formats that Count and whose contents copy Messages[0] through
			// Messages[Count-1].Message. Messages must therefore hold at least Count entries. This
			// first category is FailedNotLdap.
			__output.Write("', result.FailedCount),\n                    subItems: []\n                };\n            }\n\n            if (result.SaveResultMessages.FailedNotLdap && result.SaveResultMessages.FailedNotLdap.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedLdapLoadCount);

			// There are sixteen categories in all, and their sub-items are pushed in the order the
			// blocks are written. Moving a block changes where its section appears in the
			// accordion.
			__output.Write("', result.SaveResultMessages.FailedNotLdap.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedNotLdap.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedNotLdap.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedSnilsRequired && result.SaveResultMessages.FailedSnilsRequired.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.SnilsFieldIsRequiredWithCount);

			// Next category: FailedUpdateVerifiedEmployees, formatted with its own Count just like
			// the ones before it.
			__output.Write("', result.SaveResultMessages.FailedSnilsRequired.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedSnilsRequired.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedSnilsRequired.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedUpdateVerifiedEmployees && result.SaveResultMessages.FailedUpdateVerifiedEmployees.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedUpdateVerifiedEmployeesCount);

			__output.Write("', result.SaveResultMessages.FailedUpdateVerifiedEmployees.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedUpdateVerifiedEmployees.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedUpdateVerifiedEmployees.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedBirthdayRequired && result.SaveResultMessages.FailedBirthdayRequired.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.BirthdayFieldIsRequiredWithCount);

			// Birthday categories follow: a missing birthday, then a birthday in a bad format,
			// each as a separate sub-item.
			__output.Write("', result.SaveResultMessages.FailedBirthdayRequired.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedBirthdayRequired.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedBirthdayRequired.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedBadFormatBirthday && result.SaveResultMessages.FailedBadFormatBirthday.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.BirthdayFieldIsBadFormatWithCount);

			__output.Write("', result.SaveResultMessages.FailedBadFormatBirthday.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedBadFormatBirthday.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedBadFormatBirthday.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedAppointmentRequired && result.SaveResultMessages.FailedAppointmentRequired.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.AppointmentFieldIsRequiredWithCount);

			// Duplicate-value checks come next: FailedSameSnils, then FailedBadFormatSnils, then
			// FailSameLogin.
			__output.Write("', result.SaveResultMessages.FailedAppointmentRequired.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedAppointmentRequired.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedAppointmentRequired.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedSameSnils && result.SaveResultMessages.FailedSameSnils.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailSameSnils);

			__output.Write("', result.SaveResultMessages.FailedSameSnils.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedSameSnils.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedSameSnils.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedBadFormatSnils && result.SaveResultMessages.FailedBadFormatSnils.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.SnilsFieldIsBadFormatWithCount);

			__output.Write("', result.SaveResultMessages.FailedBadFormatSnils.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedBadFormatSnils.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedBadFormatSnils.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailSameLogin && result.SaveResultMessages.FailSameLogin.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailSameLogin);

			// FailSameNumberAndCompany uses the FailSameNumber resource as its title template.
			__output.Write("', result.SaveResultMessages.FailSameLogin.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailSameLogin.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailSameLogin.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailSameNumberAndCompany && result.SaveResultMessages.FailSameNumberAndCompany.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailSameNumber);

			__output.Write("', result.SaveResultMessages.FailSameNumberAndCompany.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailSameNumberAndCompany.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailSameNumberAndCompany.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedChackAllowedCompanies && result.SaveResultMessages.FailedChackAllowedCompanies.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.ChackAllowedCompaniesFailed);

			__output.Write("', result.SaveResultMessages.FailedChackAllowedCompanies.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedChackAllowedCompanies.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedChackAllowedCompanies.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedInvalidEmail && result.SaveResultMessages.FailedInvalidEmail.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.EmailFieldIsBadFormatWithCount);

			__output.Write("', result.SaveResultMessages.FailedInvalidEmail.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedInvalidEmail.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedInvalidEmail.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedCompanyRequired && result.SaveResultMessages.FailedCompanyRequired.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.CompanyFieldIsRequiredWithCount);

			// Allowed-appointment and allowed-placement checks each get a separate sub-item,
			// titled by their own count templates.
			__output.Write("', result.SaveResultMessages.FailedCompanyRequired.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedCompanyRequired.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedCompanyRequired.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedCheckAllowedAppointment && result.SaveResultMessages.FailedCheckAllowedAppointment.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedCreateAppointmentsCount);

			__output.Write("', result.SaveResultMessages.FailedCheckAllowedAppointment.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedCheckAllowedAppointment.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedCheckAllowedAppointment.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedCheckAllowedPlacement && result.SaveResultMessages.FailedCheckAllowedPlacement.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedCreatePlacementsCount);

			__output.Write("', result.SaveResultMessages.FailedCheckAllowedPlacement.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedCheckAllowedPlacement.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedCheckAllowedPlacement.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            if (result.SaveResultMessages.FailedNoGlobalProfile && result.SaveResultMessages.FailedNoGlobalProfile.Count > 0) {\n                var secondLevel = {\n                    id: id++,\n                    title: formatMessage('");

			// The last category, FailedNoGlobalProfile, is titled with the FailedTransferCount
			// template.
			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedTransferCount);

			// After the last category, the failure group is pushed as a single top-level entry, so
			// it follows the success entry when both exist. The study-flow check then runs
			// whatever FailedCount is, and it reads result.SaveResultMessages directly, so that
			// object must exist even when nothing failed.
			__output.Write("', result.SaveResultMessages.FailedNoGlobalProfile.Count),\n                    contents: []\n                };\n\n                for (var i = 0; i < result.SaveResultMessages.FailedNoGlobalProfile.Count; i++) {\n                    secondLevel.contents.push(result.SaveResultMessages.FailedNoGlobalProfile.Messages[i].Message);\n                }\n\n                failed.subItems.push(secondLevel);\n            }\n\n            messages.push(failed);\n        }\n\n        if (result.SaveResultMessages.FailedToAddEmployeeToStudyFlow && result.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count > 0) {\n            var failedToEmployeeToAddStudyFlow = {\n                id: id++,\n                title: formatMessage('");

			// Title template for the study-flow entry, which is a top-level entry with contents
			// rather than a sub-item of the failure group.
			__output.Write(Calvanex.I18N.Calvanex.Employee.FailedToAddEmployeeToStudyFlowCount);

			// Each FailedGroupDelete message becomes its own top-level entry, with the message
			// text as the title and no contents. formatMessage passes a string pattern to
			// String.replace, so only the first {0} is replaced: 'a {0} b {0}' with 2 gives 'a 2 b
			// {0}'.
			__output.Write("', result.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count),\n                contents: []\n            };\n\n            for (var i = 0; i < result.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count; i++) {\n                failedToEmployeeToAddStudyFlow.contents.push(result.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Messages[i].Message);\n            }\n\n            messages.push(failedToEmployeeToAddStudyFlow);\n        }\n\n        if (result.SaveResultMessages.FailedGroupDelete && result.SaveResultMessages.FailedGroupDelete.Count > 0) {\n            for (var i = 0; i < result.SaveResultMessages.FailedGroupDelete.Count; i++) {\n                var failedToDeleteGroup = {\n                    id: id++,\n                    title: result.SaveResultMessages.FailedGroupDelete.Messages[i].Message\n                };\n                messages.push(failedToDeleteGroup);\n            }\n        }\n\n        return messages;\n    }\n\n    function formatMessage(message, parameter) {\n        return message.replace('{0}', parameter); \n    }\n</script>");
		}

		/// <summary>
		/// Sets __RenderTree as the render method of the given control. When rendering, the control
		/// calls this delegate instead of walking its child controls.
		/// </summary>
		private void @__BuildControlTree(AccordionMessageFormatUserControl @__ctrl)
		{
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
		}

		/// <summary>
		/// Called by the page framework while it builds the control. The order is base
		/// initialization, then the string-resource pointer, then the render delegate. Without the
		/// delegate, the control has no children and would write nothing.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();


			// Hands the shared static resource field, with offset 0, to the base control before
			// the render tree is built.
			base.SetStringResourcePointer(@__stringResource, 0);
			this.@__BuildControlTree(this);
		}
	}
}
