/*
 * Makes MVC select an action method only when the configured registration type is one of the types
 * listed in the attribute. The configuration is read inside a unit of work opened on the executing
 * module's database.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core;

namespace Calvanex.Web.Controllers.Registration
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class RegistrationTypeAttribute : ActionMethodSelectorAttribute
    {
        private readonly RegistrationType[] _types;

        public RegistrationTypeAttribute(params RegistrationType[] registrationTypes)
        {
            _types = registrationTypes;
        }

        /// <summary>
        /// When the attribute is given no types, the params array is empty and the method is never
        /// selected.
        /// </summary>
        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            using (var uow = PContext.ExecutingModule.Database.UnitOfWorkFactory.Create())
            {
                var config = Config.Get<CalvanexConfiguration>();
                return _types.Contains(config.RegistrationType);
            }
        }
    }
}
