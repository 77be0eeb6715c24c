/*
 * Flat result shapes built from attempts and profile results for listing, monitoring and archive
 * views. ExtendedAttemptResult widens AttemptResult with ticket answers, error counts and employee
 * details. The reduced and monitoring collection types pair flattened profile rows with a count
 * held separately. The monitoring row also derives display strings for the appointment, previous
 * exam and next date, and decides whether a one-off notification applies on a given day.
 * ArchiveProfileResult is a flat copy of profile result fields plus the employee id as text.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities.Pseudo {
    using Catalogue.Catalogue;

    /// <summary>
    /// Attempt row widened with per-ticket answers, a pass flag, the responsible person, allowed
    /// and actual error counts, and group and material ids.
    /// </summary>
    public class ExtendedAttemptResult : AttemptResult {
        /// <summary>
        /// Результаты билетов
        /// </summary>
        public ICollection<AttemptQuestionTask> TicketAnswers { get; set; }

        /// <expand target="CachedEmployee">
        /// Сдал или нет
        /// </expand>
        public bool IsPassed { get; set; }
        public string EmployeeNumber { get; set; }
        /// <expand target="AttemptTest">
        /// Ответств. лицо
        /// </expand>
        public string ResponsibleFullName { get; set; }

        /// <expand target="AttemptTest">
        /// Количество допустимых ошибок
        /// </expand>
        public int MaxErrorsCount { get; set; }

        /// <summary>
        /// Nullable, unlike MaxErrorsCount, so a row can carry no error count at all.
        /// </summary>
        public int? ErrorsCount { get; set; }

        public string RightAnswersPercent { get; set; }

        public string EmployeeFullName { get; set; }
        public string EmployeePositions { get; set; }

        public int GroupId { get; set; }
        public Guid MaterialId { get; set; }
    }

    /// <summary>
    /// Compact row for one employee on one profile, with its next exam and early-access dates and
    /// exam type.
    /// </summary>
    public class ReducedFlattenedProfileResult {
        public string Id { get; set; }

        public Guid EmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public int ProfileId { get; set; }

        public string ProfileName { get; set; }

        public DateTime NextDate { get; set; }

        public DateTime ExamEarlyAccessDate { get; set; }

        public DateTime? DatePassed { get; set; }

        public ProfileExamType ExamType { get; set; }

        public bool IsClosedProfile { get; set; }
    }

    /// <summary>
    /// Reduced rows with a TotalCount that is set independently of Entities.Count.
    /// </summary>
    public class ReducedCollectionProfileResult {
        public ICollection<ReducedFlattenedProfileResult> Entities { get; set; }

        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Monitoring rows kept in a linked list, with Count set separately from the list's own count.
    /// </summary>
    public class MonitoringCollectionProfileResult {
        public LinkedList<MonitoringFlattenedProfileResult> ProfileResult { get; set; }

        public int Count { get; set; }
    }
    /// <summary>
    /// Wide monitoring row for one employee on one profile. It combines employee, profile, company,
    /// group and schedule fields with computed display strings.
    /// </summary>
    public class MonitoringFlattenedProfileResult {
        public string Id { get; set; }
        public string EmployeeIdAsString { get; set; }
        public Guid EmployeeId { get; set; }

        public string EmployeeEmail { get; set; }
        public string EmployeeFullName { get; set; }
        public string EmployeeLogin { get; set; }
        public string EmployeePassword { get; set; }
        public string EmployeeAdditionalProperty_0 { get; set; }
        public string EmployeeAdditionalProperty_1 { get; set; }
        public string EmployeeAdditionalProperty_2 { get; set; }
        public string EmployeeAdditionalProperty_3 { get; set; }
        public string EmployeeAdditionalProperty_4 { get; set; }
        public int ProfileId { get; set; }

        public string ProfileName { get; set; }
        public string ProfileAlternativeName { get; set; }

        public string ProfileResponsibleEmail { get; set; }

        public string ProfileExamArea { get; set; }

        public string ProfileTags { get; set; }

        public string CompanyName { get; set; }

        public string CompanyInn { get; set; }

        public string PlacementName { get; set; }

        /// <summary>
        /// Backing store for AppointmentName: the setter stores the value as given and the getter
        /// rewrites it on each read.
        /// </summary>
        private string _appointmentName;

        public string AppointmentName {
            // Null stays null. Otherwise every "#*#" marker becomes ", ", so "A#*#B" reads as "A,
            // B". AppointmentNameWithSeparator returns the stored text unchanged.
            get {
              return  _appointmentName == null ? null : 
									    _appointmentName.Contains("#*#") ? 
                                        _appointmentName.Replace("#*#", ", ") : 
                                        _appointmentName;
            }
            set { _appointmentName = value;  }
        }

        /// <summary>
        /// Свойство без замены
        /// </summary>
        public string AppointmentNameWithSeparator => _appointmentName;

        public string AppointmentGroupChain { get; set; }

        /// <summary>
        /// Признак анонимного канидата 
        /// </summary>
        public bool IsAnonymousEmployee { get; set; }

        /// <summary>
        /// Returns true when no pass date is recorded, NextDate falls on the same calendar day as
        /// timestamp (times ignored), and the date is not shifted. In every other case it returns
        /// true only when Periodicity is 0. Example: DatePassed set, so the first test fails and
        /// the result depends only on Periodicity.
        /// </summary>
        public bool IsOnceSentNotification(DateTime timestamp) {
            if (!DatePassed.HasValue && NextDate.Date == timestamp.Date && !Shifted) {
                return true;
            }

            return Periodicity == 0;
        }

        /// <summary>
        /// Признак о том что замечания по отправке уведомлений отключены
        /// </summary>
        public bool IsEmployeeNotificationsDisabled { get; set; }

        public int GroupId { get; set; }

        public string GroupName { get; set; }

        public string GroupResponsibleEmail { get; set; }

        public DateTime NextDate { get; set; }

        public DateTime ExamEarlyAccessDate { get; set; }

        public int ExamEarlyAccessInDays { get; set; }

        /// <summary>
        /// With a pass date, it returns that date via ToShortDateString in the current culture.
        /// Otherwise it returns a Russian label by ExamType for Common and Unscheduled, and an
        /// empty string for any other type.
        /// </summary>
        public string PreviuosExam {
            get {
                if (DatePassed != null) {
                    return DatePassed.Value.ToShortDateString();
                }

                switch (ExamType)
                {
                    case ProfileExamType.Common: return "первичная";
                    case ProfileExamType.Unscheduled: return "внеплановая";
                    default: return string.Empty;
                }
                
            }
        }

        /// <summary>
        /// Checks run in order. A closed row whose preparation is always available shows a dash.
        /// Next, an unshifted, never-passed Common exam shows the localized Unspecified text. Every
        /// other case, including unshifted never-passed non-Common types, shows NextDate as a short
        /// date.
        /// </summary>
        public string NextDateString {
            get {
                if (PrepareIsAlwaysAvailable && IsClosed) {
                    return "—";
                }

                if (!Shifted && !DatePassed.HasValue) {
                    if (ExamType == ProfileExamType.Common) {
                        return Calvanex.I18N.Calvanex.Monitoring.Unspecified;
                    }

                }

                return NextDate.ToShortDateString();
            }
        }

        /// <summary>
        /// Null means no pass is recorded; PreviuosExam, NextDateString and IsOnceSentNotification
        /// all branch on it.
        /// </summary>
        public DateTime? DatePassed { get; set; }

        /// <summary>
        /// A shifted row skips both the Unspecified label in NextDateString and the same-day case
        /// in IsOnceSentNotification.
        /// </summary>
        public bool Shifted { get; set; }

        /// <summary>
        /// Zero makes IsOnceSentNotification return true regardless of the dates.
        /// </summary>
        public int Periodicity { get; set; }

        public ProfileExamType ExamType { get; set; }

        public bool DoNotInheritIndirectProfiles { get; set; }

        public bool IsClosed { get; set; }

        public bool PrepareIsAlwaysAvailable { get; set; }

        public string Snils { get; set; }

        public string Birthday { get; set; }

        public int ProfileResultId { get; set; }

        public int ParentGroupId { get; set; }

        public string UILocale { get; set; }

        public bool? IsPassed {get; set; }

        public bool AllowCloseWithUnsatisfactoryResults { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeSurname { get; set; }

        public string EmployeeGivenname { get; set; }

        public string EmployeeNumber { get; set; }

        /// <summary>
        /// Номер протокола для монитринга
        /// </summary>
        public string ProtocolNumber { get; set; }

        public ICollection<Catalogue.Catalogue.CourseTaskItem> Courses { get; set; }
    }

    /// <summary>
    /// Flat archive row for one profile result and its employee.
    /// </summary>
    public class ArchiveProfileResult {
        public virtual int ProfileResultId { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual string EmployeeFullName { get; set; }

        public virtual String ProfileName { get; set; }

        public virtual bool IsPreliminaryExamRequired { get; set; }

        public virtual ProfileExamType ExamType { get; set; }

        /// <summary>
        /// Non-nullable here, unlike ProfileResult.DatePassed, so every row carries a pass date.
        /// </summary>
        public virtual DateTime DatePassed { get; set; }

        public virtual string ExamArea { get; set; }

        public virtual string EmplyeePositions { get; set; }

        public virtual DateTime? PreviousDate { get; set; }

        public virtual string ProtocolPath { get; set; }

        public virtual string ProtocolNumber { get; set; }

        /// <summary>
        /// Computed from ConcreteEmployeeId on each read, in Guid's default hyphenated text form.
        /// </summary>
        public virtual string EmployeeIdAsString => ConcreteEmployeeId.ToString();

        public virtual bool? NotApprovedByProctoring { get; set; }

        public virtual string AttemptsScores { get; set; }

        public virtual bool? IsPassed { get; set; }
    }
}
