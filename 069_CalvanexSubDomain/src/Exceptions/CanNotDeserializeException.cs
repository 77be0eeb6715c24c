/*
 * Exception type that carries only a message supplied by the caller.
 */
namespace Calvanex.Sub.Domain.Exceptions;

public class CanNotDeserializeException : Exception
{
    public CanNotDeserializeException(string message) : base(message)
    {
    }
}
