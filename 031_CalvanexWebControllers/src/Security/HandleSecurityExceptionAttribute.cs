/*
 * Supplies SecurityException as the exception type that HandleGenericExceptionAttributeBase works
 * with.
 */
using System;
using System.Web.Mvc;
using System.Security;
using System.Security.Authentication;
using System.Security.Principal;

using Calvanex.Domain.Exam.Entities;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using Calvanex.Web.Controllers.Base;
using Calvanex.Configuration;

namespace Calvanex.Web.Controllers.Security
{
    public class HandleSecurityExceptionAttribute : HandleGenericExceptionAttributeBase
    {
        /// <summary>
        /// Returning the type object is the only behaviour this class adds.
        /// </summary>
        protected override Type GetTypeOfException()
        {
            return typeof(SecurityException);
        }
    }
}
