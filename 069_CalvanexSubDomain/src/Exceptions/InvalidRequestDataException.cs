/*
 * Exception type that carries only a caller-supplied message about invalid request data.
 */
namespace Calvanex.Sub.Domain.Exceptions;

public class InvalidRequestDataException : Exception
{
    public InvalidRequestDataException(string message) : base(message)
    {
    }
}
