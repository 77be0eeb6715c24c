/*
 * On an action parameter, binds it through ReportModelBinder, using the request value named by
 * GuidParam as the report GUID.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Reporting
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public class ReportModelAttribute:CustomModelBinderAttribute
    {
        public string GuidParam { get; set; }

        public override IModelBinder GetBinder()
        {
            return new ReportModelBinder(GuidParam);
        }
    }
}
