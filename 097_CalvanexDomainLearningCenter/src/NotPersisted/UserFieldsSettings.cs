/*
 * Groups one UserFieldSettings per employee field, so each field's display, edit, required and
 * transfer flags are reached by property name.
 */
namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// The settings of each employee field, as the user configuration stores them (JSON keyed by
    /// field name).
    /// </summary>
    public class UserFieldsSettings
    {
        /// <summary>
        /// Each initializer creates its own UserFieldSettings with every flag false. A property
        /// never set, for example a field missing from the stored data, therefore reads as shown,
        /// editable, optional and transferable rather than null.
        /// </summary>
        public UserFieldSettings Surname { get; set; } = new UserFieldSettings();
        public UserFieldSettings Name { get; set; } = new UserFieldSettings();
        public UserFieldSettings GivenName { get; set; } = new UserFieldSettings();
        public UserFieldSettings Login { get; set; } = new UserFieldSettings();
        public UserFieldSettings Password { get; set; } = new UserFieldSettings();
        public UserFieldSettings Company { get; set; } = new UserFieldSettings();
        public UserFieldSettings Number { get; set; } = new UserFieldSettings();
        public UserFieldSettings Placement { get; set; } = new UserFieldSettings();
        public UserFieldSettings Appointments { get; set; } = new UserFieldSettings();
        public UserFieldSettings Email { get; set; } = new UserFieldSettings();
        public UserFieldSettings Snils { get; set; } = new UserFieldSettings();
        public UserFieldSettings Birthday { get; set; } = new UserFieldSettings();
    }
}
