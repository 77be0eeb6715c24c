using System;

namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// Describes ldap server connection settings.
    /// </summary>
    public class LdapAuthScheme : Entity<int>
    {
        /// <summary>
        /// Ldap auth provider
        /// </summary>
        public AuthProvider AuthProvider { get; set; }
        
        /// <summary>
        /// Name of scheme.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Server host.
        /// </summary>
        public string ServerName { get; set; }
        /// <summary>
        /// Server port.
        /// </summary>
        public int ServerPort { get; set; }
        /// <summary>
        /// Base DN.
        /// </summary>
        public string BaseDN { get; set; }
        /// <summary>
        /// Group DN.
        /// </summary>
        public string GroupDN { get; set; }
        /// <summary>
        /// User login to ldap.
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// User password to ldap.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Ldap claim name of guid.
        /// </summary>
        public string ObjectGuidField { get; set; }
        /// <summary>
        /// Ldap claim name of login.
        /// </summary>
        public string LoginField { get; set; }
        /// <summary>
        /// Ldap claim name of full name. Required if name, surname, given name were not filled.
        /// </summary>
        public string FullNameField { get; set; }
        /// <summary>
        /// Ldap claim name of name. Required if fullname was not filled.
        /// </summary>
        public string NameField { get; set; }
        /// <summary>
        /// Ldap claim name of surname. Required if fullname was not filled.
        /// </summary>
        public string SurnameField { get; set; }
        /// <summary>
        /// Ldap claim name of given name.
        /// </summary>
        public string GivenNameField { get; set; }        
        /// <summary>
        /// Ldap claim name of is locked status.
        /// </summary>
        public string IsLockedField { get; set; }
        
        /// <summary>
        /// Ldap claim name of company.
        /// </summary>
        public string CompanyField { get; set; }
        /// <summary>
        /// Ldap claim name of placement.
        /// </summary>
        public string PlacementField { get; set; }
        /// <summary>
        /// Ldap claim name of profession.
        /// </summary>
        public string ProfessionField { get; set; }
        /// <summary>
        /// Ldap claim name of email.
        /// </summary>
        public string EmailField { get; set; }
        /// <summary>
        /// Ldap claim name of number.
        /// </summary>
        public string NumberField { get; set; }
        /// <summary>
        /// Ldap claim name of snils.
        /// </summary>
        public string SnilsField { get; set; }
        /// <summary>
        /// Ldap claim name of birthday.
        /// </summary>
        public string BirthdayField { get; set; }
        /// <summary>
        /// Ldap claim name of locale.
        /// </summary>
        public string LocaleField { get; set; }  
        
        /// <summary>
        /// Whether or not the scheme is public.
        /// </summary>
        public bool IsPublic { get; set; }
        /// <summary>
        /// Whether or not the scheme is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Whether or not to use SSL.
        /// </summary>
        public bool UseSsl { get; set; }
        /// <summary>
        /// Whether or not only active users to import.
        /// </summary>
        public bool ImportOnlyActiveUsers { get; set; }
        /// <summary>
        /// Bit mask of fields to sync.
        /// Zero value does not affect and updates all fields.
        /// </summary>
        public int SyncFieldBitMask { get; set; }
        
        /// <summary>
        /// Scope information from ldap-auth-scheme.
        /// </summary>
        public CalvanexScope Scope { get; set; }
        /// <summary>
        /// Node information from ldap-auth-scheme.
        /// </summary>
        public Guid CalvanexNodeId { get; set; }
        
        /// <summary>
        /// Checks whether entities are the same, but excluding scoping fields, e.g. <see cref="CalvanexNodeId"/>.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsSameAs(LdapAuthScheme other)
        {
            // A null argument is never the same.
            if (other == null)
            {
                return false;
            }
            
            // The same instance short-circuits to true, skipping both password decryptions.
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            // The runtime types must match exactly, so a subclass instance never counts as the
            // same as a base instance.
            if (other.GetType() != GetType())
            {
                return false;
            }
            
            // Compares Id and all connection and field settings. Scope, CalvanexNodeId, CreatedBy
            // and LastUpdated are not compared. Passwords are compared after decryption, so
            // different stored values of one password count as equal. String comparisons are
            // ordinal and case-sensitive, and two nulls are equal. When a setting is added, it
            // must be added here and in UpdateFrom together.
            return Id == other.Id
                   && string.Equals(Name, other.Name)
                   && AuthProvider == other.AuthProvider
                   && string.Equals(ServerName, other.ServerName)
                   && ServerPort == other.ServerPort
                   && string.Equals(BaseDN, other.BaseDN)
                   && string.Equals(GroupDN, other.GroupDN)
                   && string.Equals(Login, other.Login)
                   && string.Equals(FetchDecryptedPassword(), other.FetchDecryptedPassword())
                   && string.Equals(ObjectGuidField, other.ObjectGuidField)
                   && string.Equals(LoginField, other.LoginField)
                   && string.Equals(FullNameField, other.FullNameField)
                   && string.Equals(NameField, other.NameField)
                   && string.Equals(SurnameField, other.SurnameField)
                   && string.Equals(GivenNameField, other.GivenNameField)
                   && string.Equals(IsLockedField, other.IsLockedField)
                   && string.Equals(CompanyField, other.CompanyField)
                   && string.Equals(PlacementField, other.PlacementField)
                   && string.Equals(ProfessionField, other.ProfessionField)
                   && string.Equals(EmailField, other.EmailField)
                   && string.Equals(NumberField, other.NumberField)
                   && string.Equals(SnilsField, other.SnilsField)
                   && string.Equals(BirthdayField, other.BirthdayField)
                   && string.Equals(LocaleField, other.LocaleField)
                   && IsPublic == other.IsPublic
                   && IsEnabled == other.IsEnabled
                   && UseSsl == other.UseSsl
                   && ImportOnlyActiveUsers == other.ImportOnlyActiveUsers
                   && SyncFieldBitMask == other.SyncFieldBitMask;
        }

        /// <summary>
        /// Updates all fields, e.g. <see cref="Name"/>, <see cref="AuthProvider"/>, <see cref="ServerName"/>, <see cref="NameField"/>.
        /// </summary>
        /// <param name="scheme"></param>
        public void UpdateFrom(LdapAuthScheme scheme)
        {
            // Copies every setting, including Scope and CalvanexNodeId, but not Id, CreatedBy or
            // LastUpdated. The password is copied as stored, without decryption. A null scheme
            // throws NullReferenceException.
            Name = scheme.Name;
            AuthProvider = scheme.AuthProvider;
            ServerName = scheme.ServerName;
            ServerPort = scheme.ServerPort;
            BaseDN = scheme.BaseDN;
            GroupDN = scheme.GroupDN;
            Login = scheme.Login;
            Password = scheme.Password;
            ObjectGuidField = scheme.ObjectGuidField;
            LoginField = scheme.LoginField;
            FullNameField = scheme.FullNameField;
            NameField = scheme.NameField;
            SurnameField = scheme.SurnameField;
            GivenNameField = scheme.GivenNameField;
            IsLockedField = scheme.IsLockedField;
            CompanyField = scheme.CompanyField;
            PlacementField = scheme.PlacementField;
            ProfessionField = scheme.ProfessionField;
            EmailField = scheme.EmailField;
            NumberField = scheme.NumberField;
            SnilsField = scheme.SnilsField;
            BirthdayField = scheme.BirthdayField;
            LocaleField = scheme.LocaleField;
            IsPublic = scheme.IsPublic;
            IsEnabled = scheme.IsEnabled;
            UseSsl = scheme.UseSsl;
            ImportOnlyActiveUsers = scheme.ImportOnlyActiveUsers;
            SyncFieldBitMask = scheme.SyncFieldBitMask;
            Scope = scheme.Scope;
            CalvanexNodeId = scheme.CalvanexNodeId;
        }

        /// <summary>
        /// Whether or not the auth scheme has freeipa auth provider.
        /// </summary>
        /// <returns></returns>
        public bool IsFreeIPA()
        {
            // Only FreeIPA counts. Every other provider value takes the AD paths in the filter and
            // claims factories.
            return AuthProvider == AuthProvider.FreeIPA;
        }
        
        /// <summary>
        /// Returns decrypted password.
        /// </summary>
        public string FetchDecryptedPassword()
        {
            // Decrypts on every call, including each IsSameAs comparison that reaches the password
            // check.
            return Security.DecryptPassword(Password);
        }
    }
}
