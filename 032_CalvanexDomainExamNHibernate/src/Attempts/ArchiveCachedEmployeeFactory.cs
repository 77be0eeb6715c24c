/*
 * Finds or builds an archived snapshot of a cached employee. It takes the id of an existing cached
 * employee row and archive data, returns a stored row whose personal data, company, placement,
 * positions and number all match, and otherwise creates and saves a new row. Names and documents
 * come from the DTO, while anonymity, birthday, the additional properties, number and placement
 * are carried over from the current row. Null strings are turned into empty ones on both sides, so
 * null and "" count as equal. It uses the repository factory and company lookup inherited from the
 * base class.
 */
using System;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class ArchiveCachedEmployeeFactory : CachedEmployeeFactory, IArchiveCachedEmployeeFactory
	{
		public ArchiveCachedEmployeeFactory(
			IRepositoryFactory repositoryFactory,
			IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository,
			IOptimisticLockDisconnectedCachedCompanySchemaRepository optimisticLockDisconnectedCachedCompanySchemaRepository,
			IOptimisticLockDisconnectedCachedPlacementSchemaRepository optimisticLockDisconnectedCachedPlacementSchemaRepository) 
			: base(repositoryFactory, appointmentGroupRepository, optimisticLockDisconnectedCachedCompanySchemaRepository, optimisticLockDisconnectedCachedPlacementSchemaRepository)
		{
		}

		/// <summary>
		/// The row with cachedEmployeeId is expected to exist because First is used rather than
		/// FirstOrDefault. A matching row is returned as found, without saving.
		/// </summary>
		public CachedEmployeeSchema GetOrCreateCachedEmployee(int cachedEmployeeId, ArchiveEmployeeDto employeeDto)
		{
			var cachedEmployeeRepository = _repositoryFactory.CreateFor<CachedEmployeeSchema, int>();

			var curentCachedEmployee = cachedEmployeeRepository.First(x => x.Id == cachedEmployeeId);

			var dataEqualCachedEmployee = GetExistingCachedEmployee(cachedEmployeeRepository, curentCachedEmployee, employeeDto);

			if (dataEqualCachedEmployee != null)
				return dataEqualCachedEmployee;

			var cachedEmployee = CreateCachedEmployee(curentCachedEmployee, employeeDto);

			// Only a newly built employee reaches Save.
			cachedEmployeeRepository.Save(cachedEmployee);

			return cachedEmployee;
		}

		/// <summary>
		/// Builds one query that narrows stored rows step by step and returns the first survivor,
		/// or null.
		/// </summary>
		private CachedEmployeeSchema GetExistingCachedEmployee(
			IRepository<CachedEmployeeSchema, int> repository,
			CachedEmployeeSchema curentCachedEmployee,
			ArchiveEmployeeDto employeeDto)
		{
			// The query applies the same null-to-empty rule to the stored columns, so a DTO with
			// Name null matches a stored Name of "".
			var firstName = employeeDto.Name ?? string.Empty;
			var surname = employeeDto.Surname ?? string.Empty;
			var thirdName = employeeDto.ThirdName ?? string.Empty;
			// Anonymity, birthday and the five additional properties are taken from the current
			// row, not the DTO, so they are matched and copied unchanged.
			var isAnonymous = curentCachedEmployee.IsAnonymous;
			var snils = employeeDto.Snils ?? string.Empty;
			var birthday = curentCachedEmployee.Birthday;
			var citizenship = employeeDto.Citizenship ?? string.Empty;
			var identificationNumber = employeeDto.IdentificationNumber ?? string.Empty;
			var additionalProperty_0 = curentCachedEmployee.AdditionalProperty_0;
			var additionalProperty_1 = curentCachedEmployee.AdditionalProperty_1;
			var additionalProperty_2 = curentCachedEmployee.AdditionalProperty_2;
			var additionalProperty_3 = curentCachedEmployee.AdditionalProperty_3;
			var additionalProperty_4 = curentCachedEmployee.AdditionalProperty_4;

			var dataEqualCachedEmployee = repository
				.Where(e => (e.Name ?? string.Empty) == firstName
						&& (e.Surname ?? string.Empty) == surname
						&& (e.ThirdName ?? string.Empty) == thirdName
						&& e.IsAnonymous == isAnonymous
						&& (e.Snils ?? string.Empty) == snils
						&& e.Birthday == birthday
						&& (e.Citizenship ?? string.Empty) == citizenship
						&& (e.IdentificationNumber ?? string.Empty) == identificationNumber
						&& e.AdditionalProperty_0 == additionalProperty_0
						&& e.AdditionalProperty_1 == additionalProperty_1
						&& e.AdditionalProperty_2 == additionalProperty_2
						&& e.AdditionalProperty_3 == additionalProperty_3
						&& e.AdditionalProperty_4 == additionalProperty_4
						);
			
			// When the DTO names a company, both its name and its INN must match, and a null INN
			// is compared as empty. Without a company name, only rows with no company are kept.
			if (!string.IsNullOrWhiteSpace(employeeDto.CompanyName))
			{
				var companyINN = employeeDto.CompanyInn ?? string.Empty;

				dataEqualCachedEmployee = dataEqualCachedEmployee
					.Where(e => e.CompanyMapped != null && e.CompanyMapped.Name == employeeDto.CompanyName && e.CompanyMapped.INN == companyINN);
			}
			else
			{
				dataEqualCachedEmployee = dataEqualCachedEmployee
					.Where(e => e.CompanyMapped == null);
			}

			// Placement is matched by the current row's placement name. A blank or missing name
			// requires rows with no placement.
			if (!string.IsNullOrWhiteSpace(curentCachedEmployee.Placement?.Name))
			{
				var placementName = curentCachedEmployee.Placement.Name;

				dataEqualCachedEmployee = dataEqualCachedEmployee
					.Where(e => e.PlacementMapped != null && e.PlacementMapped.Name == placementName);
			}
			else
			{
				dataEqualCachedEmployee = dataEqualCachedEmployee
					.Where(e => e.PlacementMapped == null);
			}

			// A row's position count must equal the number of appointments. Each stored position
			// name must appear among the appointment names, and each stored chain among the
			// chains. The two lists are checked separately, so appointments (A, X) and (B, Y) also
			// accept stored positions (A, Y) and (B, X).
			var groupChains = employeeDto.Appointments
				.Select(x => x.GroupChain ?? string.Empty).ToList();

			var appointmentNames = employeeDto.Appointments.Select(x => x.Name).ToList();

			dataEqualCachedEmployee = dataEqualCachedEmployee
				.Where(e => e.PositionsListMapped.Count == groupChains.Count 
						&& e.PositionsListMapped.All(x => appointmentNames.Contains(x.Name))
						&& e.PositionsListMapped.All(x => groupChains.Contains(x.GroupChain)));

			// Matching also requires the personnel number copied from the current row, with null
			// treated as empty.
			dataEqualCachedEmployee = dataEqualCachedEmployee
				.Where(e => (e.Number ?? string.Empty) == (curentCachedEmployee.Number ?? string.Empty));

			// If several rows match, the first one the query yields is reused.
			return dataEqualCachedEmployee.FirstOrDefault();
		}

		/// <summary>
		/// Builds an unsaved employee from the same mix of DTO and current-row values that
		/// GetExistingCachedEmployee matches on.
		/// </summary>
		private CachedEmployeeSchema CreateCachedEmployee(CachedEmployeeSchema curentCachedEmployee, ArchiveEmployeeDto employeeDto)
		{
			var cachedEmployee = new CachedEmployeeSchema()
			{
				Name = employeeDto.Name ?? string.Empty,
				Surname = employeeDto.Surname ?? string.Empty,
				ThirdName = employeeDto.ThirdName ?? string.Empty,
				Number = curentCachedEmployee.Number ?? string.Empty,
				Positions = GetEmployeeAppointmentsString(employeeDto),
				IsAnonymous = curentCachedEmployee.IsAnonymous,
				Snils = employeeDto.Snils ?? string.Empty,
				Birthday = curentCachedEmployee.Birthday,
				Citizenship = employeeDto.Citizenship ?? string.Empty,
				IdentificationNumber = employeeDto.IdentificationNumber ?? string.Empty,
				AdditionalProperty_0 = curentCachedEmployee.AdditionalProperty_0,
				AdditionalProperty_1 = curentCachedEmployee.AdditionalProperty_1,
				AdditionalProperty_2 = curentCachedEmployee.AdditionalProperty_2,
				AdditionalProperty_3 = curentCachedEmployee.AdditionalProperty_3,
				AdditionalProperty_4 = curentCachedEmployee.AdditionalProperty_4
			};

			var cachedCompaniesRepository = _repositoryFactory.CreateFor<CachedCompanySchema, int>();

			// A company is attached only when a name is given, and it goes through the base lookup
			// so that an existing cached company can be reused. Otherwise CompanyMapped stays
			// unset, which matches the null-company filter.
			if (!string.IsNullOrWhiteSpace(employeeDto.CompanyName))
			{
				cachedEmployee.CompanyMapped = GetOrCreateCachedCompany(cachedCompaniesRepository, new Company()
																					{
																						Name = employeeDto.CompanyName,
																						INN = employeeDto.CompanyInn
																					});
			}

			// The placement object itself is shared with the current row rather than copied.
			cachedEmployee.PlacementMapped = curentCachedEmployee.PlacementMapped;

			var cachedEmployeePositionRepository = _repositoryFactory.CreateFor<CachedEmployeePositionSchema, int>();

			// Each appointment reuses a stored position with the same name and chain when one
			// exists.
			foreach (var appointment in employeeDto.Appointments)
			{
				var cachedEmployeePosition = GetOrCreateCachedPosition(cachedEmployeePositionRepository, appointment);
				cachedEmployee.PositionsListMapped.Add(cachedEmployeePosition);
			}

			return cachedEmployee;
		}

		/// <summary>
		/// Joins the non-blank appointment names with ", ". For example, "Welder", " ", "Fitter"
		/// give "Welder, Fitter". When no name is left, the result is null, not an empty string.
		/// </summary>
		private string GetEmployeeAppointmentsString(ArchiveEmployeeDto employeeDto)
		{
			var positions = string.Join(", ", employeeDto
				.Appointments.Where(a => !string.IsNullOrWhiteSpace(a.Name)).Select(a => a.Name));

			var all = string.Join(", ", new[] { positions });
			if (string.IsNullOrWhiteSpace(all))
				return null;

			return positions;
		}

		private CachedEmployeePositionSchema GetOrCreateCachedPosition(
			IRepository<CachedEmployeePositionSchema, int> positionsRepository,
			ArchiveAppoitmentDto appointment)
		{
			// A null chain becomes empty, the same form used for chains in the matching query. The
			// name is compared as given.
			var groupChain = appointment.GroupChain ?? string.Empty;

			var cachedPosition = positionsRepository.FirstOrDefault(p => p.Name == appointment.Name && p.GroupChain == groupChain);

			if (cachedPosition != null)
				return cachedPosition;

			// A new position is returned unsaved and is only added to the employee's list.
			return new CachedEmployeePositionSchema()
			{
				Name = appointment.Name,
				GroupChain = groupChain
			};
		}
	}
}
