namespace Calvanex.Stat.Models;

/// <summary>
/// The body of an answer that carries only a value, e.g. { "Value": true }.
/// </summary>
public class Result<T>
{
    public Result(T value)
    {
        Value = value;
    }

    public T Value { get; }
}

/// <summary>
/// A failed answer: the value together with the error, e.g. { "Value": false, "Message": "..." }.
/// </summary>
public class Error<T, TError> : Result<T>
{
    public Error(T value, TError message) : base(value)
    {
        Message = message;
    }

    public TError Message { get; }
}
