using System;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    /// <summary>
    /// A value the integration context must hold is missing or cannot be read.
    /// </summary>
    public class RequiredException : Exception
    {
        public RequiredException(string name)
            : base(string.Format("'{0}' is required", name))
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
