/*
 * Holds one set of employee property values, checks whether a stored Employee differs from them
 * and copies them into it under the rules of an LdapAuthScheme. IsUpdateRequired runs a fixed,
 * ordered array of per-field checkers and stops at the first one that reports a difference. Update
 * first builds a temporary Employee from these values through the converter. It then copies the
 * permitted fields into the stored entity, checking login, SNILS, personnel number, birthday and
 * appointments. Only after that does it swap company, appointments and placement for matching
 * repository records, or save them as new ones. A checker can replace a null Appointments with an
 * empty array, and Update rewrites the SNILS of the temporary employee before validating it.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using JALNOTIX.Core.Data;
using System.Linq;
using System.Collections.Generic;

namespace Calvanex.Ldap.EntryMapping
{
    /// <summary>
    /// Implementing ISnils and IName lets the values be handed to code that works with those
    /// interfaces as well as to the converter.
    /// </summary>
    public class ActualEmployeeProperties : ISnils, IName
    {
        /// <summary>
        /// The order of this array matters. IsUpdateRequired stops at the first checker that
        /// returns true, so checkers further down, with any side effects they have, run only when
        /// every earlier one found no difference.
        /// </summary>
        private readonly Func<Employee, LdapAuthScheme, bool>[] _changeCheckers;
        /// <summary>
        /// This is set only by the internal constructor. An instance made with the public
        /// parameterless constructor keeps it null, so ToNewEmployee and Update need an instance
        /// built with a converter.
        /// </summary>
        private readonly LdapEmployeeConverter _converter;

        /// <summary>
        /// Chains to the parameterless constructor so the checker array exists before the converter
        /// is stored.
        /// </summary>
        internal ActualEmployeeProperties(LdapEmployeeConverter converter) : this()
        {
            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }

            _converter = converter;
        }

        public ActualEmployeeProperties()
        {
            _changeCheckers = new Func<Employee, LdapAuthScheme, bool>[]
                              {
                                  ShouldUpdateFullName,
                                  ShouldUpdateCompany,
                                  ShouldUpdateAppointments,
                                  ShouldUpdateEmail,
                                  ShouldUpdateNumber,
                                  ShouldUpdatePlacement,
                                  ShouldUpdateLogin,
                                  ShouldUpdateSnils,
                                  ShouldUpdateBirthday,
                                  ShouldUpdateUILocale
                              };
        }

        /// <summary>
        /// Идентификатор сотрудника.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Логин сотрудника.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Полное имя сотрудника.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Фамилия сотрудника.
        /// </summary>
        public string Surname { get; set; }

        /// <summary>
        /// Имя сотрудника.
        /// </summary>
        public string GivenName { get; set; }

        /// <summary>
        /// Компания сотрудника.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Размещение сотрудника.
        /// </summary>
        public string Placement { get; set; }

        /// <summary>
        /// Должности и группы.
        /// </summary>
        public string[] Appointments { get; set; }

        /// <summary>
        /// Учетная запись заблокирована.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Адрес электронной почты сотрудника.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Табельный номер сотрудника.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// СНИЛС сотрудника.
        /// </summary>
        public string Snils { get; set; }

        /// <summary>
        /// Дата рождения сотрудника.
        /// </summary>
        public DateTime? Birthday { get; set; }
        
        /// <summary>
	/// Язык интерфейса.
	/// </summary>
	public string UILocale { get; set; }

        /// <summary>
        /// Создает новый объект сотрудника, заполненный текущими значениями свойств.
        /// </summary>
        /// <returns> Новый объект сотрудника. </returns>
        public Employee ToNewEmployee()
        {
            // Update uses this result as the source side, so every value copied into a stored
            // employee first passes through the converter.
            return _converter.CreateEmployee(this);
        }

        /// <summary>
        /// Проверяет необходимость обновления указанного сотрудника данными, 
        /// содержащимися в текущем объекте <see cref="ActualEmployeeProperties"/>.
        /// </summary>
        /// <param name="employee"> Объект сотрудника для проверки. </param>
        /// <param name="ldapAuthScheme"> Схема LDAP-аутентификации. </param>
        /// <returns> <c>true</c>, если сотрудник нуждается в обновлении; в противном случае — <c>false</c>. </returns>
        public bool IsUpdateRequired(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (employee == null)
            {
                throw new ArgumentNullException("employee");
            }

            // Any short-circuits, so the result is true as soon as one field differs. For example,
            // a differing full name means none of the other nine checkers run.
            return _changeCheckers.Any(c => c(employee, ldapAuthScheme));
        }

        /// <summary>
        /// Обновляет указанного сотрудника данными, содержащимися в текущем 
        /// объекте <see cref="ActualEmployeeProperties"/>.
        /// </summary>
        /// <param name="entity"> Обновляемый сотрудник. </param>
        /// <param name="companyRepository"> Хранилище компаний. </param>
        /// <param name="placementRepository">Хранилище размещений. </param>
        /// <param name="appointmentRepository"> Хранилище долностей и групп. </param>
        /// <param name="employeeRepository"> Хранилище пользователей. </param>
        /// <param name="birthdayRequirementProvider"> Поставщик данных о требованиях к дате рождения. </param>
        /// <param name="snilsRequirementProvider"> Поставщик данных о требованиях к СНИЛС. </param>
        /// <param name="appointmentRequirementProvider"> Поставщик данных о требованиях к должностям и группам. </param>
        /// <param name="scheme"> Схема LDAP-аутентификации. </param>
        /// <param name="snilsValidator"> Сервис валидации СНИЛС. </param>
        /// <param name="personnelNumberValidator"> Сервис валидации табельного номера. </param>
        public void Update(Employee entity, 
                           IRepository<Company, int> companyRepository,
                           IRepository<Placement, int> placementRepository,
                           IRepository<Appointment, int> appointmentRepository,
                           IRepository<Employee, Guid> employeeRepository,
                           IBirthdayRequirementProvider birthdayRequirementProvider,
                           ISnilsRequirementProvider snilsRequirementProvider,
                           IAppointmentRequirementProvider appointmentRequirementProvider,
                           ISnilsValidator snilsValidator,
                           IPersonnelNumberValidator personnelNumberValidator,
                           LdapAuthScheme scheme)
        {
            // The steps run in this order: fields are copied first, then the company and
            // appointments copied into entity are matched against their repositories, and
            // placement comes last.
            Update(entity, ToNewEmployee(), birthdayRequirementProvider, snilsRequirementProvider, appointmentRequirementProvider, snilsValidator, personnelNumberValidator, employeeRepository, scheme);
            SyncCompanyAndAppointmentsWithRepositories(entity, companyRepository, appointmentRepository, scheme);
            SyncPlacementWithRepository(entity, placementRepository, scheme);
        }

        /// <summary>
        /// Returns false when the scheme maps no company attribute. A company name of "A" on the
        /// employee against a blank Company here still counts as a change, but a null employee
        /// company against a blank Company does not.
        /// </summary>
        private bool ShouldUpdateCompany(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (string.IsNullOrWhiteSpace(ldapAuthScheme.CompanyField))
            {
                return false;
            }

            if (employee.Company != null && !string.Equals(employee.Company.Name, Company))
            {
                return true;
            }

            if (employee.Company == null && !string.IsNullOrWhiteSpace(Company))
            {
                return true;
            }

            return false;
        }

        private bool ShouldUpdatePlacement(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (string.IsNullOrWhiteSpace(ldapAuthScheme.PlacementField))
            {
                return false;
            }

            if (employee.Placement != null && !string.Equals(employee.Placement.Name, Placement))
            {
                return true;
            }

            if (employee.Placement == null && !string.IsNullOrWhiteSpace(Placement))
            {
                return true;
            }

            return false;
        }
       
        private bool ShouldUpdateFullName(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            // Compares the employee's ToString text with the name FetchFullName builds from these
            // values using exact string equality. The scheme is not consulted, so any difference
            // in spelling, case or spacing reports a change.
            return !employee.ToString().Equals(Employee.FetchFullName(Surname, Name, GivenName));
        }

        private bool ShouldUpdateLogin(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            // This check is case-sensitive and untrimmed, unlike AllowSyncLogin, so "User" against
            // "user" reports a change. employee.Login must not be null because it is dereferenced.
            return !employee.Login.Equals(Login);
        }

        private bool ShouldUpdateSnils(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            // The static object.Equals treats two nulls as equal, but null against an empty string
            // as different. The scheme is ignored here.
            return !Equals(employee.Snils, Snils);
        }

        private bool ShouldUpdateBirthday(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            // Nullable equality: two nulls are equal, a value against null differs, and any
            // difference in time of day counts as a change.
            return !employee.Birthday.Equals(Birthday);
        }

        private bool ShouldUpdateEmail(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (string.IsNullOrWhiteSpace(ldapAuthScheme.EmailField))
            {
                return false;
            }

            // Treats null, empty and whitespace alike on both sides, so a null stored email and an
            // empty new email are not a change. Any other difference, including case, is a change.
            if (string.IsNullOrWhiteSpace(employee.Email) && string.IsNullOrWhiteSpace(Email))
            {
                return false;
            }

            return !string.Equals(employee.Email, Email);
        }

        private bool ShouldUpdateNumber(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (string.IsNullOrWhiteSpace(ldapAuthScheme.NumberField))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(employee.Number) && string.IsNullOrWhiteSpace(Number))
            {
                return false;
            }

            return !string.Equals(employee.Number, Number);
        }

        private static bool AllowSyncBirthday(Employee employee, IBirthdayRequirementProvider birthdayRequirementProvider)
        {
            // When a birthday is required, a missing one blocks the sync. The default DateTime
            // value is rejected as well, because it means the date was not really supplied.
            if (birthdayRequirementProvider.IsBirthdayRequired() && employee.Birthday == null)
            {
                return false;
            }

            if (employee.Birthday.HasValue && employee.Birthday.Value == default(DateTime))
            {
                return false;
            }

            return true;
        }

        private static bool AllowSyncAppointments(Employee employee, IAppointmentRequirementProvider appointmentRequirementProvider)
        {
            // Returns true either when appointments are optional or when the employee has at least
            // one. It therefore returns false only when appointments are required and the list is
            // empty.
            return !appointmentRequirementProvider.IsAppointmentRequired() || employee.Appointments.Any();
        }

        private static bool AllowSyncSnils(ISnils employee, ISnilsRequirementProvider snilsRequirementProvider, ISnilsValidator snilsValidator, IRepository<Employee, Guid> employeeRepository)
        {
            if (snilsRequirementProvider.IsSnilsRequired() && string.IsNullOrWhiteSpace(employee.Snils))
            {
                return false;
            }

            // The validator gets a lookup that returns the Id of the first active, non-anonymous
            // employee whose lowered, trimmed SNILS equals the given string, or Guid.Empty if
            // there is none. Only a Success result allows the sync.
            return snilsValidator.IsValid(employee, s => employeeRepository
                .Where(e => !e.IsAnonymous && e.IsActive && e.Snils != null && e.Snils.ToLower().Trim() == s)
                .Select(e => e.Id)
                .FirstOrDefault()) == SnilsValidationResult.Success;
        }

        private static bool AllowSyncLogin(Employee employee, IRepository<Employee, Guid> employeeRepository)
        {
            // Lowers and trims the login so " User " and "user" find the same account.
            string login = employee.Login.Trim().ToLower();

            Guid id = employeeRepository
                .Where(e => e.IsActive && e.Login.ToLower().Trim() == login)
                .Select(e => e.Id)
                .FirstOrDefault();

            // The login can be taken when no active account uses it, or when the account that uses
            // it has this employee's Id.
            return id == Guid.Empty || id == employee.Id;
        }

        private bool ShouldUpdateAppointments(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (employee == null)
            {
                throw new ArgumentNullException("employee");
            }

            if (string.IsNullOrEmpty(ldapAuthScheme.ProfessionField))
            {
                return false;
            }

            // Replacing null with an empty array changes this object's own state, so later reads
            // of Appointments see an empty array rather than null.
            if (Appointments == null)
            {
                Appointments = new string[0];
            }

            // Работаем с должностями как с множеством.

            if (employee.Appointments.Count != Appointments.Length)
            {
                // If the counts differ, the lists cannot match, so no sorting is needed.
                return true;
            }

            // The names are sorted on both sides and compared in order. For example, stored
            // {"B","A"} against {"A","B"} sorts to A,B on both sides and gives no change.
            // {"A","A"} against {"A","B"} has equal counts but differs after sorting, so it
            // reports a change.
            IOrderedEnumerable<string> toCompare = employee.Appointments.Select(a => a.Name).OrderBy(a => a);
            IOrderedEnumerable<string> adjusted = Appointments.OrderBy(a => a);
            return !toCompare.SequenceEqual(adjusted);
        }

        private bool ShouldUpdateUILocale(Employee employee, LdapAuthScheme ldapAuthScheme)
        {
            if (string.IsNullOrWhiteSpace(ldapAuthScheme.LocaleField))
            {
                return false;
            }

            // Follows the same rule as the email check: blank on both sides is not a change,
            // otherwise the values are compared exactly.
            if (string.IsNullOrWhiteSpace(employee.UILocale) && string.IsNullOrWhiteSpace(UILocale))
            {
                return false;
            }

            return !string.Equals(employee.UILocale, UILocale);
        }

        private static void SyncCompanyWithRepository(Employee employee, IRepository<Company, int> repository, LdapAuthScheme scheme)
        {
            if (!scheme.AllowSyncCompanyAndNotEmptyField())
            {
                return;
            }

            if (employee.Company == null)
            {
                return;
            }
            
            var company = employee.Company;
            // The employee's company is detached before the lookup, so the name search and the
            // assignment below start from an employee with no company.
            employee.Company = null;
            // The match is by exact name only. If a record is found, it replaces the company
            // object built from the directory data, and that object is dropped.
            var existingCompany = repository.FirstOrDefault(e => e.Name == company.Name);
            if (existingCompany != null)
            {
                employee.Company = existingCompany;
                employee.Company.IsActive = true; // Активируем компанию, если она совпала по названию.
            }
            else
            {
                employee.Company = company;
            }
            
            // One of the two branches above always leaves a company set, so Save receives either
            // the reactivated existing record or the new one.
            repository.Save(employee.Company);
        }

        private static void SyncPlacementWithRepository(Employee employee, IRepository<Placement, int> repository, LdapAuthScheme scheme)
        {
            if (!scheme.AllowSyncPlacementAndNotEmptyField())
            {
                return;
            }

            if (employee.Placement == null)
            {
                return;
            }

            var placement = employee.Placement;
            employee.Placement = null;
            // Follows the same detach, match by name, reactivate or keep, then save sequence as
            // the company sync.
            var existingPlacement = repository.FirstOrDefault(e => e.Name == placement.Name);
            if (existingPlacement != null)
            {
                employee.Placement = existingPlacement;
                employee.Placement.IsActive = true; // Активируем размещение, если оно совпало по названию.
            }
            else
            {
                employee.Placement = placement;
            }

            repository.Save(employee.Placement);
        }

        private static void SyncAppointmentsWithRepository(Employee employee, IRepository<Appointment, int> repository, LdapAuthScheme scheme)
        {
            if (!scheme.AllowSyncAppointmentsAndNotEmptyField())
            {
                return;
            }

            if (employee.Appointments == null)
            {
                return;
            }

            var source = employee.Appointments.ToList(); // Копируем должности и группы.
            employee.Appointments.Clear(); // Очищаем текущие должности и группы.

            foreach (Appointment entity in source)
            {  // Итерируем должности и группы для сопоставления с репозиторием.
                // A match needs both Name and Group to be equal. A name that exists under another
                // group becomes a new record.
                var existingAppointment = repository.FirstOrDefault(e => e.Name == entity.Name && e.Group == entity.Group);
                if (existingAppointment != null)
                {
                    existingAppointment.IsActive = true; // Активируем должность и группу, так как они есть в базе.
                    employee.AddAppointment(existingAppointment);
                    repository.Save(existingAppointment); // Сохраняем для сброса даты удаления.
                }
                else
                {
                    repository.Save(entity); // Добавляем новую должность и группу.
                    employee.AddAppointment(entity); // Перепривязываем должность и сотрудника.
                }
            }
        }

        private static void SyncCompanyAndAppointmentsWithRepositories(Employee employee, IRepository<Company, int> companyRepository, IRepository<Appointment, int> appointmentRepository, LdapAuthScheme scheme)
        {
            // The appointment collection is taken off the employee while the company is matched
            // and saved, and it is put back before the appointment sync, which needs it.
            ICollection<Appointment> appointments = employee.Appointments;
            employee.Appointments = null;
            SyncCompanyWithRepository(employee, companyRepository, scheme);
            employee.Appointments = appointments;
            SyncAppointmentsWithRepository(employee, appointmentRepository, scheme);
        }

        private static void Update(Employee target,
                                  Employee source, 
                                  IBirthdayRequirementProvider birthdayRequirementProvider, 
                                  ISnilsRequirementProvider snilsRequirementProvider,
                                  IAppointmentRequirementProvider appointmentRequirementProvider,
                                  ISnilsValidator snilsValidator,
                                  IPersonnelNumberValidator personnelNumberValidator,
                                  IRepository<Employee, Guid> employeeRepository,
                                  LdapAuthScheme scheme)
        {
            // Surname, Name and GivenName are copied together or not at all, depending on the
            // scheme.
            if (scheme.AllowSyncFullName())
            {
                target.Surname = source.Surname;
                target.Name = source.Name;
                target.GivenName = source.GivenName;
            }

            if (scheme.AllowSyncPlacementAndNotEmptyField())
            {
                // The null-conditional access compares names even when either side has no
                // placement. The object is replaced only when the names differ, so an unchanged
                // placement keeps its existing reference.
                if (target.Placement?.Name != source.Placement?.Name) // Размещение может быть null.
                {
                    target.Placement = source.Placement;
                }
            }

            if (scheme.AllowSyncEmailAndNotEmptyField())
            {
                target.Email = source.Email;
            }            

            // Both the scheme and the uniqueness check must allow it. Otherwise the stored login
            // is left as it is.
            if (scheme.AllowSyncLogin() && AllowSyncLogin(source, employeeRepository))
            {
                target.Login = source.Login;
            }

            // A company change counts only when the scheme syncs companies and the names differ. A
            // null company on either side compares as a null name.
            bool companyChanged = scheme.AllowSyncCompanyAndNotEmptyField() && target.Company?.Name != source.Company?.Name;
            // This is true whenever the scheme syncs numbers, even if the number is unchanged. The
            // validator therefore runs on every such update.
            bool numberChanged = scheme.AllowSyncNumberAndNotEmptyField();

            // A single validation covers both fields. If the personnel number check fails, neither
            // the company nor the number is copied.
            if ((companyChanged || numberChanged) && personnelNumberValidator.IsValid(source, employeeRepository.AsQueryable()))
            {
                if (companyChanged)
                {
                    target.Company = source.Company;
                }

                if (numberChanged)
                {
                    target.Number = source.Number;
                }
            }

            // Приводим СНИЛС к одному формату.
            source.Snils = SnilsTransformer.TransformToUnifiedFormat(source.Snils);

            // source.Snils is already normalised here, so both the uniqueness check and the stored
            // value use the unified format.
            if (scheme.AllowSyncSnilsAndNotEmptyField() && AllowSyncSnils(source, snilsRequirementProvider, snilsValidator, employeeRepository))
            {
                target.Snils = source.Snils;
            }

            if (scheme.AllowSyncBirthdayAndNotEmptyField() && AllowSyncBirthday(source, birthdayRequirementProvider))
            {
                target.Birthday = source.Birthday;
            }

            // A blank locale from the directory never overwrites an existing one.
            if (scheme.AllowSyncLocale() && !string.IsNullOrWhiteSpace(source.UILocale))
            {
                target.UILocale = source.UILocale;
            }

            // The difference is computed with Appointment.EqualityComparer. For example, stored
            // {A,B} against new {B,C} removes A and adds C, and leaves B untouched.
            if (scheme.AllowSyncAppointmentsAndNotEmptyField() && AllowSyncAppointments(source, appointmentRequirementProvider))
            {
                // Отвязываем и удаляем те должности, которые есть только в старом профиле.
                var toRemove = target.Appointments.Except(source.Appointments, Appointment.EqualityComparer).ToList();

                // Привязываем новые должности, которых не было.
                var toAdd = source.Appointments.Except(target.Appointments, Appointment.EqualityComparer).ToList();

                // The link is removed from both sides, so the appointment no longer lists this
                // employee.
                foreach (Appointment appointment in toRemove)
                {
                    target.Appointments.Remove(appointment);
                    appointment.Employees.Remove(target);
                }

                foreach (Appointment appointment in toAdd)
                {
                    // Each newly linked appointment gets the employee's Group before it is
                    // attached.
                    appointment.Group = target.Group;
                    target.AddAppointment(appointment);
                }
            }

            // This is copied on every update, whatever the scheme allows.
            target.KnowledgeControlReason = source.KnowledgeControlReason; // Основание для проверки знаний.
        }
    }
}
