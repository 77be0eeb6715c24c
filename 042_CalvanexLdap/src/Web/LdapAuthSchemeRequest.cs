using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Ldap.Web
{
    /// <summary>
    /// Объект передачи схемы LDAP-аутентификации.
    /// </summary>
    public class LdapAuthSchemeRequest
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="LdapAuthSchemeRequest"/>.
        /// </summary>
        /// <param name="scheme"> Объект схемы LDAP-аутентификации. </param>
        /// <param name="scope"> Scope. </param>
        public LdapAuthSchemeRequest(LdapAuthScheme scheme, CalvanexScope scope)
        {
            // Copies the scheme into a transport object. scheme must not be null, since it is
            // dereferenced without a check. AuthProvider travels as its ToString text, Scope under
            // the authentication service's name for it.
            AuthProvider = scheme.AuthProvider.ToString();
            Name = scheme.Name;
            ServerName = scheme.ServerName;
            ServerPort = scheme.ServerPort;
            BaseDN = scheme.BaseDN;
            GroupDN = scheme.GroupDN;
            Login = scheme.Login;
            // Only the encrypted form produced from PlainPassword through
            // CalvanexAuth.EncryptPassword is stored here. The request holds plain text only if
            // Password is set again later.
            Password = JALNOTIX.Core.Security.CalvanexAuth.EncryptPassword(scheme.PlainPassword);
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
            // Copied unchanged as one integer; no per-field flags are expanded here.
            SyncFieldBitMask = scheme.SyncFieldBitMask;
            // Scope comes from the separate argument, not from the scheme.
            Scope = scope.ToServiceName();
            // Read from the executing module's context rather than the scheme, so the constructor
            // needs that context to be available. It records the node on which the request was
            // built.
            CalvanexNodeId = JALNOTIX.Core.PContext.ExecutingModule.Context.NodeData.Id.ToString();
        }

        /// <summary>
        /// Поставщик аутентификации.
        /// </summary>
        public string AuthProvider { get; set; }

        /// <summary>
        /// Наименование.
        /// </summary>
        public string Name { get; set; }
                
        /// <summary>
        /// Имя сервера.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Порт сервера.
        /// </summary>
        public int ServerPort { get; set; }

        /// <summary>
        /// Базовый путь.
        /// </summary>
        public string BaseDN { get; set; }

        /// <summary>
        /// Путь к подразделению.
        /// </summary>
        public string GroupDN { get; set; }

        /// <summary>
        /// Логин.
        /// </summary>
        public string Login { get; set; }
        
        /// <summary>
        /// Пароль.
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// Поле GUID.
        /// </summary>
        public string ObjectGuidField { get; set; }
        
        /// <summary>
        /// Поле логина.
        /// </summary>
        public string LoginField { get; set; }
        
        /// <summary>
        /// Поле полного имени.
        /// </summary>
        public string FullNameField { get; set; }
        
        /// <summary>
        /// Поле имени.
        /// </summary>
        public string NameField { get; set; }
        
        /// <summary>
        /// Поле фамилии.
        /// </summary>
        public string SurnameField { get; set; }
        
        /// <summary>
        /// Поле отчества.
        /// </summary>
        public string GivenNameField { get; set; }

        /// <summary>
        /// Поле УЗ заблокирована.
        /// </summary>
        public string IsLockedField { get; set; }

        /// <summary>
        /// Поле компании.
        /// </summary>
        public string CompanyField { get; set; }

        /// <summary>
        /// Поле размещения.
        /// </summary>
        public string PlacementField { get; set; }
        
        /// <summary>
        /// Поле профессии.
        /// </summary>
        public string ProfessionField { get; set; }
        
        /// <summary>
        /// Поле почты.
        /// </summary>
        public string EmailField { get; set; }
        
        /// <summary>
        /// Поле табельного номера.
        /// </summary>
        public string NumberField { get; set; }
        
        /// <summary>
        /// Поле СНИЛС.
        /// </summary>
        public string SnilsField { get; set; }
        
        /// <summary>
        /// Поле дня рождения.
        /// </summary>
        public string BirthdayField { get; set; }
       
        /// <summary>
        /// Поле языка.
        /// </summary>
        public string LocaleField { get; set; }

        /// <summary>
        /// Доступна ли схема конечным пользователям.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Включена ли схема в процесс LDAP-аутентификации.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Использовать ли протокол SSL для соединения с сервером.
        /// </summary>
        public bool UseSsl { get; set; }

        /// <summary>
        /// Импортировать только активных пользователей.
        /// </summary>
        public bool ImportOnlyActiveUsers { get; set; }

        /// <summary>
        /// Битовая маска синхронизируемых полей.
        /// </summary>
        public int SyncFieldBitMask { get; set; }

        /// <summary>
        /// Область применения схемы.
        /// </summary>
        public string Scope { get; set; }

        /// <summary>
        /// Идентификатор узла, на котором включена схема LDAP-аутентификации.
        /// </summary>
        public string CalvanexNodeId { get; set; }
    }
}
