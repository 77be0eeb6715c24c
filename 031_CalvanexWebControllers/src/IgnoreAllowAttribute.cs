/*
 * Empty marker: an action carrying it makes AllowAttribute filters skip their IsAllowed check.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class IgnoreAllowAttribute : ActionFilterAttribute
    {

    }
}
