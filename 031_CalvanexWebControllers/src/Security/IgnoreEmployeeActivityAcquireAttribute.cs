/*
 * Empty marker: actions carrying it are skipped by EmployeeActivityAcquireAttribute.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class IgnoreEmployeeActivityAcquireAttribute : ActionFilterAttribute
    {
    }
}
