/*
 * Exception carrying only a message; HandleCannotDeleteUserException targets this type.
 */
using System;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Web.Controllers.Users
{
    public class CannotDeleteUserException : Exception
    {
        public CannotDeleteUserException(string message) : base(message)
        {
        }
    }
}
