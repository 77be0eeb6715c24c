/*
 * Action selector that lets a marked action match a request only while
 * CalvanexApplication.InternalFeaturesMode is true; otherwise MVC does not select that method for
 * the request.
 */
using System;
using System.Reflection;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers
{
    using Calvanex.Core;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class InternalFeatureAttribute : ActionMethodSelectorAttribute
    {
        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            return CalvanexApplication.InternalFeaturesMode;
        }
    }
}
