/*
 * Holds the extra fields asked for when a user is created: five numbered additional properties,
 * then company, appointment, placement, SNILS and employee number, each with a visible flag and a
 * required flag. Company, appointment and placement also carry an InvalidOnlyFromList flag.
 */
using System.Collections.Generic;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The new user's further fields that AuthUser/CreateUserAdditionalFields asks for, with which are shown and required.
    /// </summary>
    public class CreateUserLongViewModel
    {
        /// <summary>
        /// Exactly five slots, 0 to 4, the same five numbered properties that
        /// UserPersonalDataViewModel has.
        /// </summary>
        public string AdditionalProperty_0 { get; set; }

        public string AdditionalProperty_1 { get; set; }

        public string AdditionalProperty_2 { get; set; }

        public string AdditionalProperty_3 { get; set; }

        public string AdditionalProperty_4 { get; set; }

        public IDictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }

        public IList<string> RequiredFieldsEmployeeAdditional { get; set; }

        public string CompanyName { get; set; }

        public bool VisibleCompanyField { get; set; }

        public bool RequiredFieldCompany { get; set; }

        public bool InvalidOnlyFromListCompany { get; set; }

        public string AppointmentNames { get; set; }

        public bool VisibleAppointmentField { get; set; }

        public bool RequiredFieldAppointment { get; set; }

        public bool InvalidOnlyFromListAppointment { get; set; }

        /// <summary>
        /// Appointment alone has OnlyFromListAppointment beside its InvalidOnlyFromList flag;
        /// company and placement have only the InvalidOnlyFromList one.
        /// </summary>
        public bool OnlyFromListAppointment { get; set; }

        public string PlacementName { get; set; }

        public bool VisiblePlacementField { get; set; }

        public bool RequiredFieldPlacement { get; set; }

        public bool InvalidOnlyFromListPlacement { get; set; }

        public string Snils { get; set; }

        public bool VisibleSnilsField { get; set; }

        public bool RequiredFieldSnils { get; set; }

        public string Number { get; set; }

        public bool VisibleNumberField { get; set; }

        public bool RequiredFieldNumber { get; set; }
    }
}
