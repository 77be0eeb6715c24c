/*
 * Holds one employee's personal data form both ways, the values shown and the values posted back.
 * Nearly every value comes as a triple of value, DisplayDisabled flag and EditDisabled flag. A few
 * Is…Required and Is…Error flags sit apart, as do the two agreement pairs, each with its text and
 * the user's answer.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The employee's personal data that AuthUser/UserPersonalData and UserPersonalData/Index show and post, with which fields are hidden, locked or required.
    /// </summary>
    public class UserPersonalDataViewModel
    {
        public int EmployeeId { get; set; }

        public bool FromAD { get; set; }

        public bool DisplayVirtualKeyboard { get; set; }

        /// <summary>
        /// Each editable value is followed by its DisplayDisabled and EditDisabled flags;
        /// CitizenshipOptions is the only value in that run without them.
        /// </summary>
        public string Surname { get; set; }

        public bool SurnameDisplayDisabled { get; set; }

        public bool SurnameEditDisabled { get; set; }

        public string Name { get; set; }

        public bool NameDisplayDisabled { get; set; }

        public bool NameEditDisabled { get; set; }

        public string GivenName { get; set; }

        public bool GivenNameDisplayDisabled { get; set; }

        public bool GivenNameEditDisabled { get; set; }

        public string Login { get; set; }

        public bool LoginDisplayDisabled { get; set; }

        public bool LoginEditDisabled { get; set; }

        public string Password { get; set; }

        public bool PasswordDisplayDisabled { get; set; }

        public bool PasswordEditDisabled { get; set; }

        public string Email { get; set; }

        public bool EmailDisplayDisabled { get; set; }

        public bool EmailEditDisabled { get; set; }

        public string Phone { get; set; }

        public bool PhoneDisplayDisabled { get; set; }

        public bool PhoneEditDisabled { get; set; }

        public string EmployeeNumber { get; set; }

        public bool EmployeeNumberDisplayDisabled { get; set; }

        public bool EmployeeNumberEditDisabled { get; set; }

        public string Snils { get; set; }

        public bool SnilsDisplayDisabled { get; set; }

        public bool SnilsEditDisabled { get; set; }

        public string IdentificationNumber { get; set; }

        public bool IdentificationNumberDisplayDisabled { get; set; }

        public bool IdentificationNumberEditDisabled { get; set; }

        public string Citizenship { get; set; }

        public bool CitizenshipDisplayDisabled { get; set; }

        public bool CitizenshipEditDisabled { get; set; }

        /// <summary>
        /// Birthday is a nullable DateTime beside a separate BirthdayString; they are independent
        /// properties, so setting one leaves the other unchanged.
        /// </summary>
        public DateTime? Birthday { get; set; }

        public string BirthdayString { get; set; }

        public bool BirthdayDisplayDisabled { get; set; }

        public bool BirthdayEditDisabled { get; set; }

        public string CitizenshipOptions { get; set; }

        /// <summary>
        /// Company, placement and appointment name their flags without the Name or Ids suffix, e.g.
        /// CompanyDisplayDisabled for CompanyName.
        /// </summary>
        public string CompanyName { get; set; }

        public bool CompanyDisplayDisabled { get; set; }

        public bool CompanyEditDisabled { get; set; }

        public string PlacementName { get; set; }

        public bool PlacementDisplayDisabled { get; set; }

        public bool PlacementEditDisabled { get; set; }

        /// <summary>
        /// AppointmentIds holds one string, not a collection.
        /// </summary>
        public string AppointmentIds { get; set; }

        public bool AppointmentDisplayDisabled { get; set; }

        public bool AppointmentEditDisabled { get; set; }

        /// <summary>
        /// The same five numbered slots as CreateUserLongViewModel, 0 to 4, here each with its own
        /// flags; EmployeeAdditionalPropertiesMap below matches that class in name and type too.
        /// </summary>
        public string AdditionalProperty_0 { get; set; }

        public bool AdditionalProperty_0DisplayDisabled { get; set; }

        public bool AdditionalProperty_0EditDisabled { get; set; }

        public string AdditionalProperty_1 { get; set; }

        public bool AdditionalProperty_1DisplayDisabled { get; set; }

        public bool AdditionalProperty_1EditDisabled { get; set; }

        public string AdditionalProperty_2 { get; set; }

        public bool AdditionalProperty_2DisplayDisabled { get; set; }

        public bool AdditionalProperty_2EditDisabled { get; set; }

        public string AdditionalProperty_3 { get; set; }

        public bool AdditionalProperty_3DisplayDisabled { get; set; }

        public bool AdditionalProperty_3EditDisabled { get; set; }

        public string AdditionalProperty_4 { get; set; }

        public bool AdditionalProperty_4DisplayDisabled { get; set; }

        public bool AdditionalProperty_4EditDisabled { get; set; }

        public IDictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }

        /// <summary>
        /// Only birthday, company, appointment, SNILS, phone, identification number and citizenship
        /// have a required flag here.
        /// </summary>
        public bool IsBirthdayRequired { get; set; }

        public bool IsCompanyRequired { get; set; }

        public bool IsAppointmentRequired { get; set; }

        public bool IsSnilsRequired { get; set; }

        public bool IsPhoneRequired { get; set; }

        public bool IsIdentificationNumberRequired { get; set; }

        public bool IsCitizenshipRequired { get; set; }

        /// <summary>
        /// Error flags exist only for company name, placement and citizenship.
        /// </summary>
        public bool IsCompanyNameError { get; set; }

        public bool IsPlacementError { get; set; }

        public bool IsCitizenshipError { get; set; }

        /// <summary>
        /// Each agreement is a switch, its text and the user's answer: one to confirm the data, one
        /// to consent to processing, the latter also with a policy URL.
        /// </summary>
        public bool RequireConfirmationPersonalData { get; set; }

        public string ConfirmationPersonalDataText { get; set; }

        public bool PersonalDataConfirmed { get; set; }

        public bool RequireConsentProcessingPersonalData { get; set; }

        public string ConsentProcessingPersonalDataText { get; set; }

        public bool ProcessingPersonalDataConsented { get; set; }

        public string ProcessingPersonalDataPolicyUrl { get; set; }
    }
}
