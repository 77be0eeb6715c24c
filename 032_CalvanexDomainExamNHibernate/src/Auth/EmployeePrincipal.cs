/*
 * Wraps an identity as an IPrincipal for HttpContext.User; IsInRole always throws
 * NotSupportedException.
 */
using System;
using System.Security.Principal;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    public class EmployeePrincipal : IPrincipal
    {
        public EmployeePrincipal(IIdentity identity)
        {
            Identity = identity;
        }

        public IIdentity Identity { get; private set; }

        public bool IsInRole(string role)
        {
            throw new NotSupportedException();
        }
    }
}
