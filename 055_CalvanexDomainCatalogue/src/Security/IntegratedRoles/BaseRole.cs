using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Security;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role: the permission codes given to its constructor, compared without case as
    /// Role.HasPermission does. Each derived role sets its Id and Title.
    /// </summary>
    public abstract class BaseRole : Role
    {
        private readonly ICollection<string> _permissions;

        protected BaseRole(params string[] permissions)
        {
            _permissions = new HashSet<string>(permissions, StringComparer.OrdinalIgnoreCase);
        }

        public override ICollection<string> Permissions => _permissions;
    }
}
