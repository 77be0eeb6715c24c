using System;
using System.Data;
using System.Web;
using System.Web.Mvc;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Reflection;
using JALNOTIX.Core.Web.Mvc;

namespace Calvanex.Core
{
    /// <summary>
    /// These attribute is used for Authentication
    /// (that's what our RedirectResult does) is the callee considered authenticated or not
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public abstract class AllowAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Gets or sets the redirection URL
        /// </summary>
        public string RedirectTo { get; set; }

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Returns a boolean indicating if calling is allowed
        /// </summary>
        /// <param name="filterContext">The context</param>
        /// <returns>true if calling is allowed, false otherwise</returns>
        public abstract bool IsAllowed(ActionExecutingContext filterContext);

        /// <summary>
        /// This called by MVC framework when Action is executing
        /// </summary>
        /// <param name="filterContext">The context</param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (!IsAllowed(filterContext))
            {
                if (string.IsNullOrWhiteSpace(RedirectTo))
                {
                    throw new HttpException((int)System.Net.HttpStatusCode.Forbidden, Message);
                }
                filterContext.Result = new RedirectResult(RedirectTo);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class AllowByConfigAttribute : AllowAttribute
    {
        public AllowByConfigAttribute(Type configurationContainer)
            : base()
        {
            ConfigurationContainer = configurationContainer;
        }

        public Type ConfigurationContainer { get; private set; }

        public string FieldName { get; set; }

        public override bool IsAllowed(ActionExecutingContext filterContext)
        {
            IUnitOfWork uow = null;
            var controller = filterContext.Controller as PController;
            if (controller != null)
                uow = controller.UnitOfWork.CreateRead();
            try
            {
                if (ConfigurationContainer == null || string.IsNullOrWhiteSpace(FieldName))
                    return false;
                
                object configuration = Calvanex.Configuration.Config.Get(ConfigurationContainer);
                if (configuration == null)
                    return false;

                PropertyInfo prop = ConfigurationContainer.GetProperty(FieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
	
	            if (prop == null || prop.PropertyType != typeof(bool))
		            return false;

	            return (bool)prop.GetValue(configuration, null);
            }
            finally
            {
                using (uow) { };
            }
        }
    }
}
