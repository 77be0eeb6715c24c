/*
 * Describes one LDAP directory connection: provider, server, port, base DN, bind login and
 * password, plus the directory attribute names mapped to user fields. The password exists only as
 * Base64 ciphertext in EncryptedPassword, serialized under the name Password, and PlainPassword
 * converts it on every access. GroupDN holds a JSON list of filter entries that GetFilters parses.
 * SyncFieldBitMask is read as LdapFieldSync flags by the AllowSync methods.
 * MakeDefaultFieldsIfNeeded fills attribute names from Settings.Default according to AuthProvider.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Properties;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Security;
using ServiceStack.Text;
using ServiceStack;
using PasswordString = System.String;

namespace Calvanex.Domain.Catalogue.Entities {
    using System.Runtime.Serialization;

    [DataContract]
    public class LdapAuthScheme {
        /// <summary>
        /// Used only by the PlainPassword getter to decrypt; the setter builds its own
        /// RijndaelEncryptor instance for encryption.
        /// </summary>
        private readonly IEncryptor _encryptor = new RijndaelEncryptor();

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual AuthProvider AuthProvider { get; set; }

        [DataMember]
        public virtual string ServerName { get; set; }

        [DataMember]
        public virtual int ServerPort { get; set; }

        [DataMember]
        public virtual string BaseDN { get; set; }

        [DataMember]
        public virtual string GroupDN { get; set; }

        [DataMember]
        public virtual string Login { get; set; }

        /// <summary>
        /// Excluded from the data contract, so plaintext never serializes; a round trip is string
        /// to bytes, then encrypt, then Base64 on write, and the reverse on read.
        /// </summary>
        [IgnoreDataMember]
        public virtual string PlainPassword {
            // A null or empty EncryptedPassword is returned unchanged instead of being decoded, so
            // an unset password reads back as null or empty rather than throwing.
            get => String.IsNullOrEmpty(EncryptedPassword)
                ? EncryptedPassword
                : _encryptor.Decrypt(Convert.FromBase64String(EncryptedPassword)).GetString();

            // Null or empty input is stored as is; anything else is encrypted, so assigning ""
            // clears the stored password.
            set => EncryptedPassword = !string.IsNullOrEmpty(value)
                ? Convert.ToBase64String(new RijndaelEncryptor().Encrypt(value.GetBytes()))
                : value;
        }

        /// <summary>
        /// Serialized as Password, so payloads carry only ciphertext; a value that is not valid
        /// Base64 makes the PlainPassword getter throw from Convert.FromBase64String.
        /// </summary>
        [DataMember(Name = "Password")]
        public virtual string EncryptedPassword { get; set; }

        [DataMember]
        public virtual string ObjectGuidField { get; set; }

        [DataMember]
        public virtual string LoginField { get; set; }

        [DataMember]
        public virtual string FullNameField { get; set; }

        [DataMember]
        public virtual string NameField { get; set; }

        [DataMember]
        public virtual string SurnameField { get; set; }

        [DataMember]
        public virtual string GivenNameField { get; set; }

        [DataMember]
        public virtual string IsLockedField { get; set; }

        [DataMember]
        public virtual string CompanyField { get; set; }

        [DataMember]
        public virtual string PlacementField { get; set; }

        [DataMember]
        public virtual string ProfessionField { get; set; }

        [DataMember]
        public virtual string EmailField { get; set; }

        [DataMember]
        public virtual string NumberField { get; set; }

        [DataMember]
        public virtual string SnilsField { get; set; }

        [DataMember]
        public virtual string BirthdayField { get; set; }

        [DataMember]
        public virtual string LocaleField { get; set; }

        [DataMember]
        public virtual bool IsPublic { get; set; }

        [DataMember]
        public virtual bool IsEnabled { get; set; }

        [DataMember]
        public virtual bool UseSsl { get; set; }

        [DataMember]
        public virtual bool ImportOnlyActiveUsers { get; set; }
        /// <summary>
        /// Integer bit set cast to LdapFieldSync by the AllowSync helpers; each set bit allows one
        /// user field to be synchronized.
        /// </summary>
        [DataMember]
        public virtual int SyncFieldBitMask { get; set; }


        public LdapAuthScheme() {
        }

        /// <summary>
        /// Parses GroupDN as a JSON array of LdapFilterEntry with ServiceStack's FromJson; a null,
        /// empty or whitespace GroupDN yields a new empty list rather than null.
        /// </summary>
        public ICollection<LdapFilterEntry> GetFilters() => !string.IsNullOrWhiteSpace(GroupDN)
            ? GroupDN.FromJson<List<LdapFilterEntry>>()
            : new List<LdapFilterEntry>();

        /// <summary>
        /// Flag-only checks: true when the matching bit is set, whether or not the attribute-name
        /// property is filled.
        /// </summary>
        public bool AllowSyncCompany() => AllowSyncField(LdapFieldSync.Company);

        public bool AllowSyncPlacement() => AllowSyncField(LdapFieldSync.Placement);
        /// <summary>
        /// Appointments are governed by the Profession flag, not a separate one.
        /// </summary>
        public bool AllowSyncAppointments() => AllowSyncField(LdapFieldSync.Profession);
        public bool AllowSyncLogin() => AllowSyncField(LdapFieldSync.Login);
        public bool AllowSyncFullName() => AllowSyncField(LdapFieldSync.FullName);
        public bool AllowSyncNumber() => AllowSyncField(LdapFieldSync.Number);
        public bool AllowSyncSnils() => AllowSyncField(LdapFieldSync.Snils);
        public bool AllowSyncBirthday() => AllowSyncField(LdapFieldSync.Birthday);
        public bool AllowSyncEmail() => AllowSyncField(LdapFieldSync.Email);
        public bool AllowSyncLocale() => AllowSyncField(LdapFieldSync.Locale);


        /// <summary>
        /// Stricter variants that also require a non-blank attribute name; for example, the Company
        /// bit set with a blank CompanyField gives false.
        /// </summary>
        public bool AllowSyncCompanyAndNotEmptyField() => AllowSyncField(LdapFieldSync.Company, CompanyField);
        public bool AllowSyncPlacementAndNotEmptyField() => AllowSyncField(LdapFieldSync.Placement, PlacementField);

        /// <summary>
        /// Pairs the Profession flag with ProfessionField, matching AllowSyncAppointments.
        /// </summary>
        public bool AllowSyncAppointmentsAndNotEmptyField() =>
            AllowSyncField(LdapFieldSync.Profession, ProfessionField);

        public bool AllowSyncNumberAndNotEmptyField() => AllowSyncField(LdapFieldSync.Number, NumberField);
        public bool AllowSyncSnilsAndNotEmptyField() => AllowSyncField(LdapFieldSync.Snils, SnilsField);
        public bool AllowSyncBirthdayAndNotEmptyField() => AllowSyncField(LdapFieldSync.Birthday, BirthdayField);
        public bool AllowSyncEmailAndNotEmptyField() => AllowSyncField(LdapFieldSync.Email, EmailField);
        public bool AllowSyncLocaleAndNotEmptyField() => AllowSyncField(LdapFieldSync.Locale, LocaleField);

        /// <summary>
        /// Object GUID and locked-state attribute names are overwritten from provider defaults on
        /// every call, whatever they held before.
        /// </summary>
        public void MakeDefaultFieldsIfNeeded() {
            ObjectGuidField = FetchObjectGuidFieldByProvider();
            IsLockedField = FetchIsLockedFieldByProvider();

            // A new scheme (Id 0) always gets the default login attribute; an existing one keeps
            // its LoginField unless it is blank.
            if (string.IsNullOrWhiteSpace(LoginField) || Id == 0)
                LoginField = FetchLoginFieldByProvider();

            // Replaced when the scheme is new, or when FullNameField is blank and SurnameField or
            // NameField is also blank; Id 5 with a blank FullNameField but both name parts set
            // keeps the blank value.
            if ((string.IsNullOrWhiteSpace(FullNameField) && (string.IsNullOrWhiteSpace(SurnameField) || string.IsNullOrWhiteSpace(NameField))) || Id == 0)
                FullNameField = FetchFullNameFieldByProvider();
        }

        /// <summary>
        /// Each Fetch helper maps AuthProvider to a Settings.Default value: FreeIPA gets its own
        /// setting, while AD and any other provider share the generic LDAP one.
        /// </summary>
        private string FetchObjectGuidFieldByProvider() {
            switch (AuthProvider) {
                case AuthProvider.AD:
                    return Settings.Default.LdapAuthObjectGuid;
                case AuthProvider.FreeIPA:
                    return Settings.Default.FreeIPALdapAuthObjectGuid;
                default:
                    return Settings.Default.LdapAuthObjectGuid;
            }
        }

        private string FetchIsLockedFieldByProvider() {
            switch (AuthProvider) {
                case AuthProvider.AD:
                    return Settings.Default.LdapAuthIsLockedField;
                case AuthProvider.FreeIPA:
                    return Settings.Default.FreeIPALdapAuthIsLockedField;
                default:
                    return Settings.Default.LdapAuthIsLockedField;
            }
        }

        private string FetchLoginFieldByProvider() {
            switch (AuthProvider) {
                case AuthProvider.AD:
                    return Settings.Default.LdapAuthLoginField;
                case AuthProvider.FreeIPA:
                    return Settings.Default.FreeIPALdapAuthLoginField;
                default:
                    return Settings.Default.LdapAuthLoginField;
            }
        }

        private string FetchFullNameFieldByProvider() {
            switch (AuthProvider) {
                case AuthProvider.AD:
                    return Settings.Default.LdapAuthFullNameField;
                case AuthProvider.FreeIPA:
                    return Settings.Default.FreeIPALdapAuthFullNameField;
                default:
                    return Settings.Default.LdapAuthFullNameField;
            }
        }

        /// <summary>
        /// Casts the integer mask to LdapFieldSync so HasFlag can test the bit, and also requires
        /// the given attribute name to be non-blank.
        /// </summary>
        private bool AllowSyncField(LdapFieldSync flag, string field) =>
            ((LdapFieldSync)SyncFieldBitMask).HasFlag(flag) && !string.IsNullOrWhiteSpace(field);

        private bool AllowSyncField(LdapFieldSync flag) =>
            ((LdapFieldSync)SyncFieldBitMask).HasFlag(flag);
    }
}
