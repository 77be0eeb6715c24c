/*
 * Collects why employees of one save were refused, one SaveMessages a reason, and turns them into
 * display lines. Every reason property starts as its own empty SaveMessages. All gathers the 19
 * current values in a fixed order, and ToStringList walks that order and turns each SaveMessage
 * into one line through its ToString.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// The reasons employees of one save were refused, one list a reason.
    /// </summary>
    public class SaveResultMessages
    {
        /// <summary>
        /// Each reason starts empty, so a caller can add to any of them without a null check. A
        /// setter may replace one, but never with null: All hands the value straight on, and
        /// ToStringList would then fail.
        /// </summary>
        public SaveMessages FailSameLogin { get; set; } = new SaveMessages();
        public SaveMessages FailSameNumberAndCompany { get; set; } = new SaveMessages();
        public SaveMessages FailedAppointmentRequired { get; set; } = new SaveMessages();
        public SaveMessages FailedBadFormatBirthday { get; set; } = new SaveMessages();
        public SaveMessages FailedBadFormatSnils { get; set; } = new SaveMessages();
        public SaveMessages FailedBirthdayRequired { get; set; } = new SaveMessages();
        public SaveMessages FailedChackAllowedCompanies { get; set; } = new SaveMessages();
        public SaveMessages FailedCheckAllowedAppointment { get; set; } = new SaveMessages();
        public SaveMessages FailedCheckAllowedPlacement { get; set; } = new SaveMessages();
        public SaveMessages FailedCompanyRequired { get; set; } = new SaveMessages();
        public SaveMessages FailedGroupDelete { get; set; } = new SaveMessages();
        public SaveMessages FailedInvalidEmail { get; set; } = new SaveMessages();
        public SaveMessages FailedNoGlobalProfile { get; set; } = new SaveMessages();
        public SaveMessages FailedNotLdap { get; set; } = new SaveMessages();
        public SaveMessages FailedSameSnils { get; set; } = new SaveMessages();
        public SaveMessages FailedSnilsRequired { get; set; } = new SaveMessages();
        public SaveMessages FailedToAddEmployeeToStudyFlow { get; set; } = new SaveMessages();
        public SaveMessages FailedUpdateVerifiedEmployees { get; set; } = new SaveMessages();
        public SaveMessages FailedNameAndSurnameRequired { get; set; } = new SaveMessages();

        /// <summary>
        /// Every message of every reason, one line each (the messages carry their own texts).
        /// </summary>
        public List<string> ToStringList(bool needDifferentLocale)
        {
            // Lines follow the order of All, and within a reason the order of its Messages. Only
            // Messages are read, so a reason with a Count but no messages adds no line. A message
            // with Identity "42" and Message "Same login" gives "42: Same login"; one with no
            // Identity gives just "Same login".
            return All().SelectMany(m => m.Messages).Select(m => m.ToString()).ToList();
        }

        internal IEnumerable<SaveMessages> All()
        {
            return new[]
            {
                FailSameLogin, FailSameNumberAndCompany, FailedAppointmentRequired, FailedBadFormatBirthday,
                FailedBadFormatSnils, FailedBirthdayRequired, FailedChackAllowedCompanies, FailedCheckAllowedAppointment,
                FailedCheckAllowedPlacement, FailedCompanyRequired, FailedGroupDelete, FailedInvalidEmail,
                FailedNoGlobalProfile, FailedNotLdap, FailedSameSnils, FailedSnilsRequired,
                FailedToAddEmployeeToStudyFlow, FailedUpdateVerifiedEmployees, FailedNameAndSurnameRequired
            };
        }
    }
}
