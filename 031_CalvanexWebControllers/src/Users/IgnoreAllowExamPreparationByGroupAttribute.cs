/*
 * Empty marker: actions carrying it are always allowed by AllowExamPreparationByGroupAttribute's
 * rule.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.Users
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class IgnoreAllowExamPreparationByGroupAttribute : ActionFilterAttribute
    {
    }
}
