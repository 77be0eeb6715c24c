using System;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// An argument that is a list holds nothing.
    /// </summary>
    public class ArgumentEmptyException : ArgumentException
    {
        public ArgumentEmptyException(string paramName)
            : base("Argument is empty.", paramName)
        {
        }
    }
}
