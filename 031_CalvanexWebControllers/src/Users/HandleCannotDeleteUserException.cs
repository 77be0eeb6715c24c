/*
 * Supplies CannotDeleteUserException as the exception type that
 * HandleGenericExceptionAttributeBase works with.
 */
using System;
using System.Web.Mvc;
using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Users
{
    public class HandleCannotDeleteUserException : HandleGenericExceptionAttributeBase
    {
        protected override Type GetTypeOfException()
        {
            return typeof(CannotDeleteUserException);
        }
    }
}
