/*
 * Base controller that finds the employee through a user cookie whose name and path subclasses
 * supply, and loads that employee lazily. Before each action it sets the thread culture from a
 * language cookie or from the employee's own locale. The id is parsed once per controller instance
 * and cached; the employee is loaded on first access to Employee.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Web.Controllers.Base;
using JALNOTIX.Core.Data;

namespace Calvanex.Web.Controllers.Users
{
    public abstract class UserController : PController
    {
        public const int UserAuthorizing = -9000;

        /// <summary>
        /// The language cookie ThreadLocale writes.
        /// </summary>
        protected const string UserCookieCalvanexLanguage = "calvanexUserLanguage";

        private Guid? _employeeId;
        private readonly Lazy<Employee> _employee;

        protected UserController()
        {
            _employee = new Lazy<Employee>(GetEmployee);
        }

        private Employee GetEmployee()
        {
            // No valid id in the cookie means no employee and no database access.
            if (EmployeeId == Guid.Empty)
                return null;

            using (var uow = UnitOfWork.Create())
            {
                return Repository.Of<Employee, Guid>().GetById(EmployeeId);
            }
        }

        protected abstract string UserCookieName { get; }

        protected abstract string UserCookiePath { get; }

        public virtual void DeleteUserCookie()
        {
            // Overwriting with an expiry ten years back under the same path makes the browser drop
            // the cookie; a different path would leave the original in place.
            var signin = new HttpCookie(UserCookieName)
            {
                Expires = DateTime.Today.AddYears(-10),
                Path = UserCookiePath
            };
            Response.Cookies.Add(signin);
        }

        public virtual Guid EmployeeId
        {
            get
            {
                if (_employeeId != null) 
                    return _employeeId.Value;

                Guid id;
                var http = Request.Cookies[UserCookieName];
                var idString = http != null ? http.Values["employeeId"] : null;

                // A missing cookie, missing value or unparsable text all cache Guid.Empty, so
                // later reads skip the cookie as well.
                if (idString == null || !Guid.TryParse(idString, out id))
                {
                    _employeeId = default(Guid);
                }
                else
                {
                    _employeeId = id;
                }

                return _employeeId.Value;
            }
        }

        public virtual bool IsAuthorizing
        {
            get { return false; }
        }

        public Employee Employee
        {
            get { return _employee.Value; }
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);

            var employee = Employee;
            var calvanexLanguageCookie = Request.Cookies[UserCookieCalvanexLanguage];
            var employeeUiLocale = calvanexLanguageCookie != null &&
                                   !string.IsNullOrWhiteSpace(calvanexLanguageCookie.Value)
                ? calvanexLanguageCookie.Value
                : employee != null ? employee.UILocale : string.Empty;

            // The culture changes only when an employee is loaded; a language cookie alone does
            // nothing for a request without one.
            if (employee != null && !string.IsNullOrWhiteSpace(employeeUiLocale))
            {
                ThreadLocale.SetCulture(employeeUiLocale);
            }
        }
    }
}
