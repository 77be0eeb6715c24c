/*
 * Queries and creates employee records through the shared repository, and every employee query
 * except the count starts from the set of active employees. Anonymous employees are found or
 * created per day. A lookup matches today's ungrouped records with the same profile and names, and
 * a new record is built and saved only when none matches. The same active query backs login
 * checks, the sorted group list and single fetches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
	public class EmployeeService: IEmployeeService
	{
		/// <summary>
		/// Base of the employee queries here: the EntityIsActive specification drops inactive
		/// records, and the result stays an unexecuted query so callers can add further filters.
		/// </summary>
		protected virtual IQueryable<Employee> GetQueryableActiveEmployees()
		{
			var spec = new EntityIsActive<Employee>();
			return Repository.Of<Employee, Guid>().Where(spec);
		}
		protected virtual IQueryable<Employee> GetActiveEmployees(int groupId)
		{
			// Each name part is lowercased, so the order ignores case. Records sort by surname
			// first, then name, then given name.
			return GetQueryableActiveEmployees()
				.Where(e => e.Group.Id == groupId)
				.OrderBy(e => e.Surname.ToLower())
				.ThenBy(e => e.Name.ToLower())
				.ThenBy(e=>e.GivenName.ToLower());
		}
		protected virtual Employee GetAnonymousIfExists(int profileId, string name, string surname, string givenName, string appointmentName, int? companyId)
		{
			// Today's midnight and the next midnight form a half-open window, so only records
			// created on the current calendar day match; an anonymous employee created yesterday
			// with the same names is not reused.
			var beginDate = DateTime.Today;
			var endDate = beginDate.AddDays(1);
			var q = GetQueryableActiveEmployees()
				.Where(e => e.Profile.Id == profileId)
				.Where(e => e.Group == null)
				.Where(e => e.Name == name)
				.Where(e => e.Surname == surname)
				.Where(e => e.GivenName == givenName)
				.Where(e => e.DateCreated < endDate && e.DateCreated >= beginDate);
			// Appointment and company narrow the match only when they are given; a blank
			// appointment, or a company id that is null or zero, matches any value.
			if (!string.IsNullOrWhiteSpace(appointmentName)) q = q.Where(e => e.Appointment.Name == appointmentName);
			var company = companyId.GetValueOrDefault();
			if (company > 0) q = q.Where(e => e.Company.Id == company);
			return q.FirstOrDefault();
		}
		/// <summary>
		/// Builds the employee but does not save it; callers save it. Login and password get fresh
		/// GUID strings, and CreateUnregisteredAnonymous later replaces the login.
		/// </summary>
		protected virtual Employee CreateAnonymous(int profileId, string name, string surname, string givenName, string appointmentName, int? companyId)
		{
			var employee = new Employee
			{
				Name = name,
				Surname = surname,
				GivenName = givenName,
				Profile = Repository.Of<Profile>().LoadById(profileId),
				Password = Guid.NewGuid().ToString(),
				Login = Guid.NewGuid().ToString(),
			};
			if (!string.IsNullOrWhiteSpace(appointmentName))
			{
				// An existing appointment with this name is reused; otherwise a new private one is
				// made. The employee is then added to its Employees, so both sides of the link
				// agree.
				var appointment = Repository.Of<Appointment>().FirstOrDefault(a => a.Name == appointmentName) ?? new Appointment
				{
					Name = appointmentName,
					IsPrivate = true
				};
				employee.Appointment = appointment;
				appointment.Employees.Add(employee);
			}
			if (companyId.GetValueOrDefault() > 0)
			{
				var company = Repository.Of<Company>().LoadById(companyId);
				employee.Company = company;
			}
			return employee;
		}

		/// <summary>
		/// Deferred: the query runs only when the caller enumerates. Each value packs both ids as
		/// employeeId_profileId, so one form field carries both.
		/// </summary>
		public virtual IEnumerable<SelectListItem> GetActiveEmployeesList(int groupId)
		{

			foreach (var emp in GetActiveEmployees(groupId))
			{
				var text = emp.ToString();
				var val = string.Format("{0}_{1}", emp.Id, emp.Profile.Id);
				yield return new SelectListItem { Text = text, Value = val };
			}
		}

		public virtual AuthenticateResult<Employee> Authenticate(string login, string password)
		{
			// A null result means no active employee has this exact login and password; the result
			// then reports failure with a null entity.
			var employee = GetQueryableActiveEmployees()
				.FirstOrDefault(e => e.Login == login && e.Password == password);
			return new AuthenticateResult<Employee>(employee, employee != null);
		}

		/// <summary>
		/// With every name field null, this returns the first anonymous employee created today for
		/// the default profile. The first call of the day creates and saves it.
		/// </summary>
		public virtual Employee CreateAnonymousForPrepare()
		{
			var config = Config.Get<CalvanexConfiguration>(null);
			var exist = GetAnonymousIfExists(
				config.DefaultProfile,
				null, null, null, null, null
			);
			if (exist == null)
			{
				exist = CreateAnonymous(
					config.DefaultProfile,
					null, null, null, null, null
				);
				Repository.Of<Employee, Guid>().Save(exist);
			}
			return exist;
		}

		/// <summary>
		/// Find-or-create: a second call on the same day with the same names, appointment and
		/// company returns the saved record instead of making another one. Only a new record is
		/// saved.
		/// </summary>
		public virtual Employee CreateAnonymous(string name, string surname, string givenName, string appointmentName, int? companyId)
		{
			var config = Config.Get<CalvanexConfiguration>(null);
			var exist = GetAnonymousIfExists(
				config.DefaultProfile,
				name, surname, givenName, appointmentName, companyId
			);
			if (exist == null)
			{
				exist = CreateAnonymous(
					config.DefaultProfile,
					name, surname, givenName, appointmentName, companyId
				);
				Repository.Of<Employee, Guid>().Save(exist);
			}
			return exist;
		}

		public virtual IQueryable<Course> GetPassedMaterials(Guid employeeId)
		{
			var today = DateTime.Today;
			var tomorrow = today.AddDays(1);
			// Yields courses that have at least one finished exam attempt by this employee with a
			// finish time within today. Both sides of the attempt type check are cast to int.
			return Repository.Of<Course>().Where(m => m.Attempts.Any(a =>
					(int)a.AttemptType == (int)AttemptType.Exam && a.Finished
					&& a.Employee.Id == employeeId
					&& a.FinishTime >= today && a.FinishTime < tomorrow
			));
		}

		public virtual Employee FetchBy(Guid employeeId)
		{
			// Returns null both for an unknown id and for an employee that is not active.
			return GetQueryableActiveEmployees().FirstOrDefault(e => e.Id == employeeId);
		}

		public virtual int Count()
		{
			// Counts through the repository directly, without the active filter the other queries
			// apply.
			return Repository.Of<Employee, Guid>().Count();
		}

		/// <summary>
		/// Skips the find-or-create lookup, so each call saves a new employee. It uses the given
		/// login in place of the random one and marks the employee anonymous.
		/// </summary>
		public virtual Employee CreateUnregisteredAnonymous(string name, string surname, string login)
		{
			var config = Config.Get<CalvanexConfiguration>(null);
			var employee = CreateAnonymous(config.DefaultProfile, name, surname, null, null, null);
			employee.Login = login;
			employee.IsAnonymous = true;
			Repository.Of<Employee, Guid>().Save(employee);
			return employee;
		}
	}
}
