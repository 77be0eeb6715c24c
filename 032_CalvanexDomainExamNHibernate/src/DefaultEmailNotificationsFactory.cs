/*
 * Builds HTML email notifications about upcoming, overdue and recently passed profile exams from
 * flattened monitoring rows. Each notification goes to an employee or to an address responsible
 * for a profile or a group. Make loads locale-specific template files and fills in default
 * subjects on the settings. Depending on NotifyOption, it then groups the rows per employee and
 * per responsible address, and renders one message per group through the private helpers. Every
 * path shares one list of once-sent items, filled without duplicates by
 * MakeOnceSentNotificationEvent and returned alongside the messages. Which rows qualify is decided
 * by comparing NextDate, the early access date and DatePassed against today's date at midnight.
 */
using System;
using System.Linq;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Domain.Exam.NHibernate
{
	/// <summary>
	/// Stateless apart from the separator constant, so one instance can serve any number of Make
	/// calls, each with its own templates and collections.
	/// </summary>
	public class DefaultEmailNotificationsFactory : IEmailNotificationsFactory<System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>>
	{
		/// <summary>
		/// Multi-address fields (employee email, profile and group responsible email) are split on
		/// this character and each part is trimmed before use.
		/// </summary>
		private const string _emailSeparator = ";";
		
		/// <summary>
		/// Returns the built messages with employee notifications first, then profile-responsible
		/// ones, then group-responsible ones. It writes the chosen subjects back into the passed
		/// settings object, so the caller sees those changes. An unsupported UILocale throws before
		/// any notification is built.
		/// </summary>
		public MakeEmailNotificationsResult Make(Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> monitoringFlattenedProfileResults)
		{
			// Linked lists keep insertion order, which is the order of the returned notifications
			// and once-sent items.
			System.Collections.Generic.LinkedList<Rendarel.Notifications.Email.Contracts.EmailNotification> emailNotifications = new System.Collections.Generic.LinkedList<Rendarel.Notifications.Email.Contracts.EmailNotification>();
			// Shared accumulator passed into every helper; a row qualifying in several messages
			// still yields one item because MakeOnceSentNotificationEvent skips duplicates.
			System.Collections.Generic.LinkedList<Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem> onceSentNotificationsMap = new System.Collections.Generic.LinkedList<Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem>();
			
			// The template file is read again on every call; the locale lookup runs first, so an
			// unknown locale throws here before any file access or subject lookup.
			Calvanex.Domain.Exam.NHibernate.Notifications.Templates.EmployeeNotificationsTemplates employeeNotificationsTemplates = new Calvanex.Domain.Exam.NHibernate.Notifications.Templates.EmployeeNotificationsTemplates(System.IO.File.ReadAllText(FetchEmployeeNotificationTemplatesByLocale(settings.UILocale)));
			Calvanex.Domain.Exam.NHibernate.Notifications.Templates.SupervisorNotificationsTemplates supervisorNotificationsTemplates = new Calvanex.Domain.Exam.NHibernate.Notifications.Templates.SupervisorNotificationsTemplates(System.IO.File.ReadAllText(FetchSupervisorsNotificationTemplatesByLocale(settings.UILocale)));
			
			// A blank or whitespace subject falls back to the localized resource default; a
			// non-blank one is kept as given.
			settings.EmployeeNotificationSubject = !System.String.IsNullOrWhiteSpace(settings.EmployeeNotificationSubject) ? settings.EmployeeNotificationSubject : GetEmployeeNotificationSubjectByLocale(settings.UILocale);
			settings.SupervisorNotificationSubject = !System.String.IsNullOrWhiteSpace(settings.SupervisorNotificationSubject) ? settings.SupervisorNotificationSubject : GetSupervisorNotificationSubjectByLocale(settings.UILocale);

			// ToBoth enters this block and the responsible block below; ToResponsible skips it.
			if (settings.NotifyOption == Rendarel.Notifications.Email.Contracts.NotifyOption.ToBoth || settings.NotifyOption == Rendarel.Notifications.Email.Contracts.NotifyOption.ToEmployee)
			{
				// Rows without an employee email are dropped, and the rest are grouped by value on
				// all seven key fields. An employee whose rows differ in, say, GroupName therefore
				// gets one message per distinct combination. The query is lazy, so
				// MakeEmployeeNotification runs, and may add once-sent items, while this loop
				// iterates. A null result means nothing qualified, and those are filtered out.
				foreach (Rendarel.Notifications.Email.Contracts.EmailNotification notification in monitoringFlattenedProfileResults
				         .Where(pe => !System.String.IsNullOrWhiteSpace(pe.EmployeeEmail))
				         .GroupBy(pe => new
				                        {
					                        pe.EmployeeId,
					                        pe.EmployeeEmail,
					                        pe.EmployeeFullName,
					                        pe.EmployeeLogin,
					                        pe.EmployeePassword,
					                        pe.GroupName,
					                        pe.GroupResponsibleEmail
				                        })
				         .Select(e => MakeEmployeeNotification(employeeNotificationsTemplates, settings, settings.NodeUrl, e.Key.EmployeeEmail, e.Key.EmployeeFullName, e.Key.EmployeeLogin, e.Key.EmployeePassword, e.Key.GroupName, e.Key.GroupResponsibleEmail, e.ToList(), onceSentNotificationsMap))
				         .Where(e => e != null))
				{
					emailNotifications.AddLast(notification);
				}
			}

			// Each row is indexed by every single responsible address it lists. One index is built
			// for profile-responsible addresses and another for group-responsible addresses; each
			// then produces one message per address.
			if (settings.NotifyOption == Rendarel.Notifications.Email.Contracts.NotifyOption.ToBoth || settings.NotifyOption == Rendarel.Notifications.Email.Contracts.NotifyOption.ToResponsible)
			{
				// Keyed by one trimmed address; the value holds every row that lists that address
				// in ProfileResponsibleEmail.
				var exams = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>>();
				// Same shape as exams, but built from GroupResponsibleEmail.
				var groupsExams = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>>();

				foreach (Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult monitoringFlattenedProfileResult in monitoringFlattenedProfileResults)
				{
					if (!System.String.IsNullOrWhiteSpace(monitoringFlattenedProfileResult.ProfileResponsibleEmail))
					{
						string[] emailsList = monitoringFlattenedProfileResult.ProfileResponsibleEmail.Split(new [] { _emailSeparator }).Select(em => em.Trim()).Where(em => em.Length > 0).ToArray();

						foreach (string e in emailsList)
						{
							// The first row for an address creates its list through MakeList, and
							// later rows are appended to it; a row naming two addresses lands in
							// both lists.
							if (exams.ContainsKey(e))
							{
								exams[e].Add(monitoringFlattenedProfileResult);
							}
							else
							{
								exams.Add(e, MakeList(monitoringFlattenedProfileResult));
							}
						}
					}

					// Handled independently of the profile branch, so one row can be indexed under
					// both dictionaries.
					if (!System.String.IsNullOrWhiteSpace(monitoringFlattenedProfileResult.GroupResponsibleEmail))
					{
						string[] emailsList = monitoringFlattenedProfileResult.GroupResponsibleEmail.Split(new[] { _emailSeparator }).Select(em => em.Trim()).Where(em => em.Length > 0).ToArray();

						foreach (string e in emailsList)
						{
							if (groupsExams.ContainsKey(e))
							{
								groupsExams[e].Add(monitoringFlattenedProfileResult);
							}
							else
							{
								groupsExams.Add(e, MakeList(monitoringFlattenedProfileResult));
							}
						}
					}
				}

				// Only profile-responsible messages receive the activation code info from
				// settings; the group pass below gets an EmptyActivationCodeInfo instead.
				foreach (Rendarel.Notifications.Email.Contracts.EmailNotification notification in MakeSupervisorNotifications(supervisorNotificationsTemplates, settings, settings.NodeUrl, settings.ActivationCodeInfo, exams, pe => pe.ProfileResponsibleEmail, onceSentNotificationsMap, "Notification for responsible by profile"))
				{
					emailNotifications.AddLast(notification);
				}

				//notify responsibles employees by group responsible
				foreach (Rendarel.Notifications.Email.Contracts.EmailNotification notification in MakeSupervisorNotifications(supervisorNotificationsTemplates, settings, settings.NodeUrl, new Rendarel.Notifications.Email.Contracts.EmptyActivationCodeInfo(), groupsExams, pe => pe.GroupResponsibleEmail, onceSentNotificationsMap, "Notification for responsible by group"))
				{
					emailNotifications.AddLast(notification);
				}
			}
			
			// OnceSentNotifications holds each employee and profile pair that triggered a
			// once-sent notification during this call.
			return new MakeEmailNotificationsResult
			       {
				       Notifications = emailNotifications,
				       OnceSentNotifications = onceSentNotificationsMap
			       };
		}

		/// <summary>
		/// Wraps a single row in a mutable collection so later rows for the same address can be
		/// added to it.
		/// </summary>
		private static System.Collections.Generic.LinkedList<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> MakeList(Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult monitoringFlattenedProfileResult)
		{
			System.Collections.Generic.LinkedList<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> result = new System.Collections.Generic.LinkedList<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>();
			result.AddLast(monitoringFlattenedProfileResult);
			return result;
		}

		/// <summary>
		/// Renders one message from all rows of one employee group, or returns null when no row
		/// falls in an upcoming or overdue window (or ForceSend is off and nothing matched).
		/// </summary>
		private static Rendarel.Notifications.Email.Contracts.EmailNotification MakeEmployeeNotification(Calvanex.Domain.Exam.NHibernate.Notifications.Templates.EmployeeNotificationsTemplates notificationsTemplates, Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, string nodeUrl, string employeeEmail, string employeeFullName, string employeeLogin, string employeePassword, string groupName, string groupResponsibleEmail, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> exams, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem> onceSentNotifications)
		{
			// Today at midnight; every day-based comparison below uses this value.
			System.DateTime now = System.DateTime.Now.Date;
			
			System.Collections.ObjectModel.Collection<string> overdueProfiles = new System.Collections.ObjectModel.Collection<string>();
			System.Collections.ObjectModel.Collection<string> upcomingProfiles = new System.Collections.ObjectModel.Collection<string>();

			// Built once per employee and wrapped by each per-profile function, so employee-level
			// values such as password and group responsible email are shared by all profile
			// fragments.
			Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.BaseEmployeeNotificationTemplateFunction function = new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.BaseEmployeeNotificationTemplateFunction(settings, employeePassword, groupResponsibleEmail);
			
			foreach (Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe in exams)
			{
				// All three checks are computed for every row, even when ForceSend makes them
				// irrelevant.
				bool isUpcoming = CheckIfUpcoming(settings, pe, now);
				bool isEarlyAccessUpcoming = CheckIfEarlyAccessUpcoming(settings, pe, now);
				bool hasOnceSentNotifications = pe.IsOnceSentNotification(now);

				// ForceSend includes every row regardless of windows. Rows dated before today go
				// to overdue and the rest to upcoming, and no once-sent item is recorded in this
				// branch.
				if (settings.ForceSend)
				{
					string profile = MakeProfileForEmployeeNotification(notificationsTemplates, function, settings, pe);
					if (pe.NextDate.Date < now.Date)
					{
						overdueProfiles.Add(profile);
					}
					else
					{
						upcomingProfiles.Add(profile);
					}
				}
				else if (isUpcoming || isEarlyAccessUpcoming || hasOnceSentNotifications)
				{
					// Upcoming, early-access and once-sent rows all land in the same upcoming
					// section; only once-sent rows also produce an event.
					upcomingProfiles.Add(MakeProfileForEmployeeNotification(notificationsTemplates, function, settings, pe));

					if (hasOnceSentNotifications)
					{
						MakeOnceSentNotificationEvent(onceSentNotifications, pe);
					}
				}
				else if (settings.Overdue > 0
				         && pe.NextDate < now)
				{
					// With Overdue = 3 and NextDate on the 10th, a run on the 12th includes the
					// row (10 + 3 = 13 ≥ 12). A run on the 14th skips it (13 < 14). Overdue of
					// zero or less turns this section off.
					DateTime nextDate = pe.NextDate;
					if (nextDate.AddDays(settings.Overdue) >= now)
					{
						overdueProfiles.Add(MakeProfileForEmployeeNotification(notificationsTemplates, function, settings, pe));
					}
				}
			}
			

			// No message is produced for an employee with nothing to report, which Make relies on
			// to drop them.
			if (upcomingProfiles.Count == 0 && overdueProfiles.Count == 0)
			{
				return null;
			}
			
			// The main template is preprocessed with the section counts, so the template can react
			// to empty overdue or upcoming sections before the placeholders are filled.
			string template = notificationsTemplates.Preprocess(notificationsTemplates.MainTemplate, new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfilesEmployeeNotificationTemplateFunction(function, overdueProfiles.Count, upcomingProfiles.Count));
			// The group key's raw email may hold several addresses; each trimmed part becomes a
			// receiver.
			string[] receivers = employeeEmail.Split(new[] { _emailSeparator }).Select(e=> e.Trim()).ToArray();
			string employeeFullNameTrimmed = employeeFullName.Trim();

			// Personal values are HTML-encoded before insertion. The salutation setting and the
			// profile fragments are inserted as they are, since the fragments were already encoded
			// when built.
			return new Rendarel.Notifications.Email.Contracts.EmailNotification
				{
					Message =
						new Rendarel.Notifications.Email.Contracts.EmailMessage
						{
							IsHtml = true,
							Subject = settings.EmployeeNotificationSubject,							
							Body =
								template.Replace("[employee-personal-name]", System.Net.WebUtility.HtmlEncode(employeeFullNameTrimmed))
								        .Replace("[employee-login]", System.Net.WebUtility.HtmlEncode(employeeLogin))
								        .Replace("[employee-password]", System.Net.WebUtility.HtmlEncode(employeePassword))
								        .Replace("[custom-employee-notification-salutation]", settings.EmployeeEmailNotificationSalutation)
								        .Replace("[overdue-profiles]", string.Join(string.Empty, overdueProfiles))
								        .Replace("[upcomming-profiles]", string.Join(string.Empty, upcomingProfiles))
								        .Replace("[olimpoks-node]", FetchCalvanexUrl(nodeUrl))
                                        .Replace("[employee-group-responsible-email]", System.Net.WebUtility.HtmlEncode(groupResponsibleEmail ?? ""))
                                        .Replace("[employee-group-name]", System.Net.WebUtility.HtmlEncode(groupName ?? ""))
						}
					,
					Receivers = Rendarel.Notifications.Email.Contracts.EmailMessageBox.CreateReceives(receivers),
					Sender = Rendarel.Notifications.Email.Contracts.EmailMessageBox.CreateSender(settings, JALNOTIX.Core.Properties.Settings.Default.SenderEmail),
					NotificationInfo = "Notification for employee [" + employeeLogin + "] [" + employeeFullNameTrimmed + "] [" + System.String.Join(", ", receivers) + "]"
				};
		}

		/// <summary>
		/// Renders one profile row for an employee message: preprocess ProfileTemplate through a
		/// nested function chain, then replace profile, date, setting and course placeholders.
		/// </summary>
		private static string MakeProfileForEmployeeNotification(Calvanex.Domain.Exam.NHibernate.Notifications.Templates.EmployeeNotificationsTemplates notificationsTemplates, Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.INotificationTemplateFunction baseFunction, Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe)
		{
			string template = notificationsTemplates.Preprocess(notificationsTemplates.ProfileTemplate, new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfileExamEmployeeNotificationTemplateFunction(
				new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfileExamNotificationTemplateFunction(baseFunction, pe), pe));

			// Each course fills CourseTemplate with its encoded code and name; a null or empty
			// course list leaves the courses placeholder replaced by an empty string.
			System.Collections.Generic.List<string> courses = pe.Courses != null && pe.Courses.Count > 0 ? pe.Courses.Select(e => notificationsTemplates.CourseTemplate.Replace("[course-code]", System.Net.WebUtility.HtmlEncode(e.Code)).Replace("[course-name]", System.Net.WebUtility.HtmlEncode(e.Name))).ToList() : new System.Collections.Generic.List<string>();

			// Both dates in the fragment use the configured notification date format.
			string format = JALNOTIX.Core.Properties.Settings.Default.NotificationsDateFormat;
			return template
			       .Replace("[profile-name]", System.Net.WebUtility.HtmlEncode(pe.ProfileName))
			       .Replace("[profile-alternative-name]", System.Net.WebUtility.HtmlEncode(pe.ProfileAlternativeName))
			       .Replace("[early-access-date]", pe.ExamEarlyAccessDate.ToString(format))
			       .Replace("[next-date]", pe.NextDate.ToString(format))
			       .Replace("[custom-pass-profile-exam]", settings.EmployeeEmailNotificationPassProfileExam)
			       .Replace("[custom-employee-notification-exams-list]", settings.EmployeeEmailNotificationExamsList)
			       .Replace("[courses]", string.Join(string.Empty, courses));
		}

		/// <summary>
		/// A non-blank global node URL overrides the per-settings node URL in every message link.
		/// </summary>
		private static string FetchCalvanexUrl(string nodeUrl)
		{
			return System.String.IsNullOrWhiteSpace(JALNOTIX.Core.Properties.Settings.Default.GlobalNodeUrl) ? nodeUrl : JALNOTIX.Core.Properties.Settings.Default.GlobalNodeUrl;
		}

		/// <summary>
		/// Produces one message per address key in emails, sorting that address's rows into passed,
		/// upcoming and overdue sections. Addresses with all three sections empty are skipped. The
		/// responsibleTo text only labels NotificationInfo.
		/// </summary>
		private static System.Collections.Generic.ICollection<Rendarel.Notifications.Email.Contracts.EmailNotification>
			MakeSupervisorNotifications(Calvanex.Domain.Exam.NHibernate.Notifications.Templates.SupervisorNotificationsTemplates notificationsTemplates, Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, string nodeUrl, Rendarel.Notifications.Email.Contracts.ActivationCodeInfo activationCodeInfo, System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>> emails, System.Func<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult, System.String> getSupervisorEmail, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem> onceSentNotifications, string responsibleTo)
		{
			System.DateTime now = System.DateTime.Now.Date;
			System.Collections.ObjectModel.Collection<Rendarel.Notifications.Email.Contracts.EmailNotification> results = new System.Collections.ObjectModel.Collection<Rendarel.Notifications.Email.Contracts.EmailNotification>();

			// One base function per call, shared by the profile functions of every address.
			Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.BaseSupervisorNotificationTemplateFunction function = new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.BaseSupervisorNotificationTemplateFunction(settings);
			
			foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>> kv in emails)
			{
				System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> overduePassedProfiles = new System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>();
				System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> overdueProfiles = new System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>();
				System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> upcomingProfiles = new System.Collections.ObjectModel.Collection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult>();

				// Keeps rows whose raw responsible field, before splitting, contains the key as a
				// substring; rows were indexed under that key because they listed it.
				foreach (Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe in kv.Value.Where(pe => getSupervisorEmail(pe).Contains(kv.Key)))
				{
					bool isUpcoming = CheckIfUpcoming(settings, pe, now);
					bool isEarlyAccessUpcoming = CheckIfEarlyAccessUpcoming(settings, pe, now);
					bool hasOnceSentNotifications = pe.IsOnceSentNotification(now);
					
					// Passed rows are checked separately from the windows below, so one row can
					// appear both in the passed section and in upcoming or overdue.
					if (pe.DatePassed.HasValue)
					{
						DateTime datePassed = pe.DatePassed.Value.Date;
						// Only a pass dated exactly yesterday counts; for example DatePassed on
						// the 11th with the time dropped matches a run on the 12th.
						if (datePassed.AddDays(1) == now)
						{
							overduePassedProfiles.Add(pe);
						}
					}
					
					// Unlike the employee path, there is no ForceSend branch here; supervisors
					// only get rows inside the configured windows.
					if (isUpcoming || isEarlyAccessUpcoming || hasOnceSentNotifications)
					{
						upcomingProfiles.Add(pe);

						if (hasOnceSentNotifications)
						{
							MakeOnceSentNotificationEvent(onceSentNotifications, pe);
						}
					}
					else if (settings.Overdue > 0
					         && pe.NextDate < now)
					{
						DateTime nextDate = pe.NextDate;

						// Same overdue window as for employees: included while NextDate plus
						// Overdue days is today or later.
						if (nextDate.AddDays(settings.Overdue) >= now)
						{
							overdueProfiles.Add(pe);
						}
					}
				}

				// An address with nothing to report produces no message.
				if (overduePassedProfiles.Count == 0 && overdueProfiles.Count == 0 && upcomingProfiles.Count == 0)
				{
					continue;
				}

				// This function carries the three section lists and activation info. It
				// preprocesses the main template and is also passed down as the base for every
				// profile fragment.
				Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfilesSupervisorNotificationTemplateFunction profilesTemplateFunction = new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfilesSupervisorNotificationTemplateFunction(function, overduePassedProfiles, upcomingProfiles, overdueProfiles, activationCodeInfo);
				
				string template = notificationsTemplates.Preprocess(notificationsTemplates.MainTemplate, profilesTemplateFunction);
				// kv.Key is already a single trimmed address, so this normally yields one
				// receiver.
				string[] receivers = kv.Key.Split(new[] { _emailSeparator }).Select(em => em.Trim()).ToArray();

				// Overdue and upcoming fragments are grouped by NextDate, and the passed fragment
				// by DatePassed. An empty section renders as an empty string.
				results.Add(new Rendarel.Notifications.Email.Contracts.EmailNotification
				            {
					            Message = new Rendarel.Notifications.Email.Contracts.EmailMessage
					                      {
						                      IsHtml = true,
						                      Subject = settings.SupervisorNotificationSubject,
						                      Body = template
						                             .Replace("[olimpoks-node]", FetchCalvanexUrl(nodeUrl))
						                             .Replace("[custom-supervisor-notification-salutation]", settings.SupervisorsEmailNotificationSalutation)
						                             .Replace("[profile-activation-code]", activationCodeInfo.ProfileActivationCode)
						                             .Replace("[profile-activation-code-period]", activationCodeInfo.ProfileActivationCodePeriod.ToString())
						                             .Replace("[overdue-profiles]", MakeProfilesForSupervisor(notificationsTemplates, profilesTemplateFunction, overdueProfiles, ex => ex.NextDate, settings))
						                             .Replace("[upcomming-profiles]", MakeProfilesForSupervisor(notificationsTemplates, profilesTemplateFunction, upcomingProfiles, ex => ex.NextDate, settings))
						                             .Replace("[passed-profiles]", MakeProfilesForSupervisor(notificationsTemplates, profilesTemplateFunction, overduePassedProfiles, ex => ex.DatePassed, settings))
					                      },
					            Receivers = Rendarel.Notifications.Email.Contracts.EmailMessageBox.CreateReceives(receivers),
								Sender = Rendarel.Notifications.Email.Contracts.EmailMessageBox.CreateSender(settings, JALNOTIX.Core.Properties.Settings.Default.SenderEmail),
					            NotificationInfo = "[" + responsibleTo + "] [" + kv.Key + "]"
				            });
			}

			return results;
		}
		
		/// <summary>
		/// Groups rows by profile name, then by the calendar day returned by getTime, and renders
		/// one exam line per (profile, day) pair. Rows with no date are dropped. For example, three
		/// rows for profile P dated the 5th, 5th and 9th give two lines: one with two employees and
		/// one with one.
		/// </summary>
		private static string MakeProfilesForSupervisor(Calvanex.Domain.Exam.NHibernate.Notifications.Templates.SupervisorNotificationsTemplates notificationsTemplates, Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.INotificationTemplateFunction function, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> exams, System.Func<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult, System.DateTime?> getTime, Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings)
		{
			// Returning empty lets the caller replace the section placeholder with nothing.
			if (exams.Count == 0)
			{
				return System.String.Empty;
			}

			System.Collections.Generic.List<string> items =
				exams.GroupBy(pe=>pe.ProfileName).Select(pg => System.String.Join(System.String.Empty, pg.GroupBy(pe => getTime(pe)?.Date).Where(g=>g.Key.HasValue).Select(g => MakeExamLine(notificationsTemplates, function, g.Key.Value, pg.Key, g.ToList(), settings)))).ToList();
			return System.String.Join(System.String.Empty, items);
		}

		/// <summary>
		/// Renders one profile and date block listing every employee in profileExams. Profile-level
		/// values (alternative name, courses) come from the first row.
		/// </summary>
		private static string MakeExamLine(Calvanex.Domain.Exam.NHibernate.Notifications.Templates.SupervisorNotificationsTemplates notificationsTemplates, Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.INotificationTemplateFunction function, System.DateTime date, string profileName, System.Collections.Generic.ICollection<Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult> profileExams, Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings)
		{
			System.Collections.ObjectModel.Collection<string> employees = new System.Collections.ObjectModel.Collection<string>();
			
			// Groups from GroupBy are never empty, so First always finds a row here.
			Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult firstExam = profileExams.First();
			// This function, built around the first row, preprocesses the course, profile-courses
			// and profile templates; each employee line wraps it with that employee's row.
			Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfileExamNotificationTemplateFunction profileExamNotificationTemplateFunctionBase = new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfileExamNotificationTemplateFunction(function, firstExam);

			foreach (Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe in profileExams)
			{
				// Each employee line is preprocessed separately, then has its personal
				// placeholders filled with HTML-encoded values.
				string employee = notificationsTemplates.Preprocess(notificationsTemplates.EmployeeTemplate, new Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions.ProfileExamSupervisorNotificationTemplateFunction(profileExamNotificationTemplateFunctionBase, pe, settings));

				employees.Add(employee
				              .Replace("[employee-personal-name]", System.Net.WebUtility.HtmlEncode(pe.EmployeeFullName))
				              .Replace("[employee-appointments]", System.Net.WebUtility.HtmlEncode(pe.AppointmentName))
				              .Replace("[employee-login]", System.Net.WebUtility.HtmlEncode(pe.EmployeeLogin))
				              .Replace("[employee-password]", System.Net.WebUtility.HtmlEncode(pe.EmployeePassword)));
			}

			System.Collections.ObjectModel.Collection<string> courses = new System.Collections.ObjectModel.Collection<string>();
			System.Collections.ObjectModel.Collection<string> profileCourses = new System.Collections.ObjectModel.Collection<string>();

			// The course template is preprocessed once and reused for every course, with only code
			// and name replaced per course.
			string courseTemplate = notificationsTemplates.Preprocess(notificationsTemplates.CourseTemplate, profileExamNotificationTemplateFunctionBase);
			// Without courses, the profile-courses fragment is still added once, with its courses
			// placeholder emptied.
			if (firstExam.Courses != null)
			foreach (Calvanex.Domain.Catalogue.Catalogue.CourseTaskItem course in firstExam.Courses)
			{
				courses.Add(courseTemplate.Replace("[course-code]", System.Net.WebUtility.HtmlEncode(course.Code)).Replace("[course-name]", System.Net.WebUtility.HtmlEncode(course.Name)));
			}

			string profileCoursesTemplate = notificationsTemplates.Preprocess(notificationsTemplates.ProfileCoursesTemplate, profileExamNotificationTemplateFunctionBase);
			profileCourses.Add(profileCoursesTemplate.Replace("[courses]", System.String.Join(System.String.Empty, courses)));

			// The exam date is formatted from the group's date key with the configured format, not
			// read from any single row.
			return notificationsTemplates.Preprocess(notificationsTemplates.ProfileTemplate, profileExamNotificationTemplateFunctionBase).Replace("[profile-name]", System.Net.WebUtility.HtmlEncode(profileName)).Replace("[profile-alternative-name]", System.Net.WebUtility.HtmlEncode(firstExam.ProfileAlternativeName)).Replace("[exam-date]", date.ToString(JALNOTIX.Core.Properties.Settings.Default.NotificationsDateFormat)).Replace("[employees]", System.String.Join(System.String.Empty, employees)).Replace("[profile-courses]", System.String.Join(System.String.Empty, profileCourses));
		}

		/// <summary>
		/// Records the employee and profile pair once; Contains scans the collection with the
		/// item's own equality comparer, so repeated qualifying rows add nothing.
		/// </summary>
		private static void MakeOnceSentNotificationEvent(System.Collections.Generic.ICollection<Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem> onceSentNotifications, Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult profileExam)
		{
			Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem newItem =
				new Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem
				{
					EmployeeId = profileExam.EmployeeId,
					ProfileId = profileExam.ProfileId
				};

			if (!onceSentNotifications.Contains(newItem, Calvanex.Domain.Exam.NHibernate.Events.OnceSentNotificationItem.EqualityComparer))
			{
				onceSentNotifications.Add(newItem);
			}
		}

		/// <summary>
		/// Maps the UI locale to an employee template file path; only "en-US" and "ru-RU" are
		/// supported, and anything else, null included, throws.
		/// </summary>
		private static string FetchEmployeeNotificationTemplatesByLocale(string locale)
		{
			switch (locale)
			{
				case "en-US":
					return Calvanex.Core.CalvanexPaths.Default.EmployeeNotificationTemplatesEnFilePath;
				case "ru-RU":
					return Calvanex.Core.CalvanexPaths.Default.EmployeeNotificationTemplatesRuFilePath;
			}

			throw new System.Exception("Unknown local");
		}

		/// <summary>
		/// Same locale rule as for employee templates, returning the supervisor template file path.
		/// </summary>
		private static string FetchSupervisorsNotificationTemplatesByLocale(string locale)
		{
			switch (locale)
			{
				case "en-US":
					return Calvanex.Core.CalvanexPaths.Default.SupervisorsNotificationTemplatesEnFilePath;
				case "ru-RU":
					return Calvanex.Core.CalvanexPaths.Default.SupervisorsNotificationTemplatesRuFilePath;
			}

			throw new System.Exception("Unknown local");
		}

		/// <summary>
		/// Looks up the default subject resource for the given culture. Make reaches this only
		/// after the template lookups have accepted the locale.
		/// </summary>
		private static string GetEmployeeNotificationSubjectByLocale(string local)
		{
			return Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("EmployeeNotificationSubjectDefault",
			                                                               new System.Globalization.CultureInfo(local));
		}
		
		/// <summary>
		/// Counterpart for the supervisor default subject, with the same culture handling.
		/// </summary>
		private static string GetSupervisorNotificationSubjectByLocale(string local)
		{
			return Calvanex.I18N.Calvanex.SmtpSettings.ResourceManager.GetString("SupervisorNotificationSubjectDefault",
			                                                               new System.Globalization.CultureInfo(local));
		}

		/// <summary>
		/// True when some configured day count n puts NextDate exactly n days after today. For
		/// example, Upcoming = {7, 1} with NextDate on the 19th matches a run on the 12th or the
		/// 18th. A null or empty array never matches.
		/// </summary>
		private static bool CheckIfUpcoming(Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe, System.DateTime now)
		{
			return settings.Upcoming != null
			       && settings.Upcoming.Length != 0
			       && settings.Upcoming.Any(n => pe.NextDate.AddDays(-n) == now);
		}
		
		/// <summary>
		/// Same exact-day rule applied to ExamEarlyAccessDate, and checked only for rows whose
		/// ExamEarlyAccessInDays is positive.
		/// </summary>
		private static bool CheckIfEarlyAccessUpcoming(Rendarel.Notifications.Email.Contracts.EmailNotificationSmtpSettings settings, Calvanex.Domain.Exam.Entities.Pseudo.MonitoringFlattenedProfileResult pe, System.DateTime now)
		{
			return pe.ExamEarlyAccessInDays > 0
			       && settings.EarlyAccessUpcoming != null
			       && settings.EarlyAccessUpcoming.Length != 0
			       && settings.EarlyAccessUpcoming.Any(e => pe.ExamEarlyAccessDate.AddDays(-e) == now);
		}
	}
}
