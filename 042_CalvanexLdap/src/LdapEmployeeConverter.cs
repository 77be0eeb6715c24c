/*
 * Converts LDAP claims, read through attribute names held in an LdapAuthScheme, into
 * IdentityLdapUser, Employee and ActualEmployeeProperties objects. The constructor builds one
 * ClaimsMapper per target as a fluent chain, and the static helpers below do the parsing of names,
 * GUIDs, dates, the lock flag and appointments. ActualEmployeeProperties keeps company, placement
 * and professions as raw strings. CreateEmployee later turns those into entities with the same
 * helpers EmployeeMapper uses, so both paths give the same Employee shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Ldap.EntryMapping;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Ldap
{
	public class LdapEmployeeConverter
	{
		public LdapEmployeeConverter()
		{
			// The identity user gets only the id, the name parts and the login; a missing login
			// becomes an empty string rather than null.
			IdentityLdapUserMapper = new ClaimsMapper<IdentityLdapUser>()
				.Map(s => s.ObjectGuidField, MapObjectGuid, e => e.Id)
				// маппим FullName (если у конкретной схемы нету ФИО, то маппируем по отдельности)
				.Map(MapIdentityLdapUserFullName)
				// маппим Юзернейм
				.Map(s => s.LoginField, (u, v) => u.Login = v ?? "");

			// Every Employee starts with KnowledgeControlReason.KnowledgeControl; company and
			// placement become entities only for non-blank strings, and each profession value
			// becomes an appointment.
			EmployeeMapper = new ClaimsMapper<Employee>()
				.Ctor(() => new Employee {KnowledgeControlReason = KnowledgeControlReason.KnowledgeControl})
				.Map(s => s.ObjectGuidField, MapObjectGuid, e => e.Id)
				.Map(MapEmployeeFullName)
				.Map(s => s.LoginField, e => e.Login)
				.Map(s => s.CompanyField, a => a == null ? null : ConvertCompany(a.StringValue), e => e.Company)
				.Map(s => s.PlacementField, a => a == null ? null : ConvertPlacement(a.StringValue), e => e.Placement)
				.Map(s => s.EmailField, e => e.Email)
				.Map(s => s.NumberField, e => e.Number)
				.Map(s => s.SnilsField, e => e.Snils)
				.Map(s => s.BirthdayField, MapNullableDateTime, e => e.Birthday)
				.Map(s => s.LocaleField, e => e.UILocale)
				.Map(s => s.ProfessionField, ConvertAppointments, MapAppointments);

			// The Ctor hands this converter to every ActualEmployeeProperties; unlike
			// EmployeeMapper, company, placement and professions stay as plain values here.
			ActualEmployeePropertiesMapper = new ClaimsMapper<ActualEmployeeProperties>()
				.Ctor(() => new ActualEmployeeProperties(this))
				.Map(s => s.ObjectGuidField, MapObjectGuid, e => e.Id)
				.Map(s => s.LoginField, e => e.Login)
				.Map(s => s.IsLockedField, MapActualEmployeePropertiesIsLocked)
				.Map(MapEmployeeFullName)
				.Map(s => s.CompanyField, e => e.Company)
				.Map(s => s.PlacementField, e => e.Placement)
				.Map(s => s.EmailField, e => e.Email)
				.Map(s => s.NumberField, e => e.Number)
				.Map(s => s.SnilsField, e => e.Snils)
				.Map(s => s.BirthdayField, MapNullableDateTime, e => e.Birthday)
				.Map(s => s.ProfessionField, ConvertAppointments, (dto, appointments) => dto.Appointments = appointments)
				.Map(s => s.LocaleField, e => e.UILocale);
		}

		public ClaimsMapper<Employee> EmployeeMapper { get; private set; }

		public ClaimsMapper<IdentityLdapUser> IdentityLdapUserMapper { get; private set; }

		public ClaimsMapper<ActualEmployeeProperties> ActualEmployeePropertiesMapper { get; private set; }

		/// <summary>
		/// Plain fields are copied first, then appointments, company and placement are built, so a
		/// blank company or placement ends up null.
		/// </summary>
		public Employee CreateEmployee(ActualEmployeeProperties props)
		{
			var empl = new Employee
			{
				Id = props.Id,
				Login = props.Login,
				Surname = props.Surname,
				Name = props.Name,
				GivenName = props.GivenName,
				Email = props.Email,
				Number = props.Number,
				Snils = props.Snils,
				Birthday = props.Birthday,
				UILocale = props.UILocale
			};

			MapAppointments(empl, props.Appointments);
			empl.Company = ConvertCompany(props.Company);
			empl.Placement = ConvertPlacement(props.Placement);

			return empl;
		}

		/// <summary>
		/// With a full-name attribute configured, its single value is split into words; otherwise
		/// surname, name and given name come from three separate attributes.
		/// </summary>
		static void MapEmployeeFullName(LdapAuthScheme scheme, IReadOnlyDictionary<string, LdapClaim> claims, IName entity)
		{
			if (!string.IsNullOrWhiteSpace(scheme.FullNameField))
			{
				MapEmployeeFullName(entity, LdapClaim.FetchValue(claims.GetValueOrDefault(scheme.FullNameField)), scheme);
			}
			else
			{
				entity.Surname = LdapClaim.FetchClaimValue(claims, scheme.SurnameField);
				entity.Name = LdapClaim.FetchClaimValue(claims, scheme.NameField);
				entity.GivenName = LdapClaim.FetchClaimValue(claims, scheme.GivenNameField);
			}
		}

		/// <summary>
		/// Follows the same choice as for employees but also sets FullName, then marks the user
		/// IsNotCorrect when name or surname is blank.
		/// </summary>
		static void MapIdentityLdapUserFullName(LdapAuthScheme scheme, IReadOnlyDictionary<string, LdapClaim> claims, IdentityLdapUser user)
		{
			if (!string.IsNullOrWhiteSpace(scheme.FullNameField))
			{
				user.FullName = LdapClaim.FetchClaimValue(claims, scheme.FullNameField);
				MapEmployeeFullName(user, user.FullName, scheme);
			}
			else
			{
				user.Surname = LdapClaim.FetchClaimValue(claims, scheme.SurnameField);
				user.Name = LdapClaim.FetchClaimValue(claims, scheme.NameField);
				user.GivenName = LdapClaim.FetchClaimValue(claims, scheme.GivenNameField);
				// A null part joins as an empty string, so a missing given name leaves a trailing
				// space, e.g. "Ivanov Ivan ".
				user.FullName = string.Join(" ", user.Surname, user.Name, user.GivenName);
			}

            user.IsNotCorrect = string.IsNullOrWhiteSpace(user.Name) || string.IsNullOrWhiteSpace(user.Surname);
		}

		/// <summary>
		/// A blank value leaves the entity untouched. For Dcs the first word is the name and the
		/// second the surname; other providers reverse this. For example, "Ivanov Ivan Petrovich"
		/// on a non-Dcs scheme gives Surname Ivanov, Name Ivan and GivenName " Petrovich".
		/// </summary>
		static void MapEmployeeFullName(IName entity, string value, LdapAuthScheme scheme)
		{
			if (string.IsNullOrWhiteSpace(value))
				return;

			var parts = value.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length > 0)
			{
				if (scheme.AuthProvider == AuthProvider.Dcs)
					entity.Name = parts[0];
				else
					entity.Surname = parts[0];
			}

			if (parts.Length > 1)
			{
				if (scheme.AuthProvider == AuthProvider.Dcs)
					entity.Surname = parts[1];
				else
					entity.Name = parts[1];
			}

			if (parts.Length > 2)
			{
				for (var i = 2; i < parts.Length; i++)
				{
					// Each extra word is appended with a leading space to whatever GivenName
					// already holds; a null GivenName plus the text yields just the text.
					entity.GivenName += ' ' + parts[i];
				}
			}
		}

		/// <summary>
		/// A blank value leaves IsLocked unchanged; otherwise only "true" in any case locks, so
		/// "yes" or "1" mean unlocked.
		/// </summary>
		static void MapActualEmployeePropertiesIsLocked(ActualEmployeeProperties entity, string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
				entity.IsLocked = string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Never returns null: a missing claim or a missing array gives an empty array.
		/// </summary>
		static string[] ConvertAppointments(LdapClaim claim)
		{
			if (claim == null) return Array.Empty<string>();
			var value = claim.StringValueArray;
			return value ?? Array.Empty<string>();
		}

		/// <summary>
		/// Adds one Appointment per value, in order, without filtering duplicates.
		/// </summary>
		static void MapAppointments(Employee entity, string[] values)
		{
			if (values == null) return;

			foreach (var value in values)
			{
				entity.AddAppointment(new Appointment
				{
					Name = value
				});
			}
		}

		/// <summary>
		/// Assumes a non-null claim; the Guid(byte[]) constructor needs exactly 16 bytes and throws
		/// otherwise.
		/// </summary>
		static Guid MapObjectGuid(LdapClaim claim)
		{
			return new Guid(claim.ByteValue);
		}

		static Company ConvertCompany(string name)
		{
			return string.IsNullOrWhiteSpace(name) ? null : new Company {Name = name};
		}

		static Placement ConvertPlacement(string name)
		{
			return string.IsNullOrWhiteSpace(name) ? null : new Placement {Name = name};
		}

		/// <summary>
		/// A missing or blank claim gives null; any other text is parsed by Employee.MapBirthday.
		/// </summary>
		static DateTime? MapNullableDateTime(LdapClaim claim)
		{
			return claim == null || string.IsNullOrWhiteSpace(claim.StringValue)
				? (DateTime?) null
				: Employee.MapBirthday(claim.StringValue);
		}
	}
}
