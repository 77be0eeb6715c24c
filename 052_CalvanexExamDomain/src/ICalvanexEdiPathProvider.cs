namespace Calvanex.Exam.Domain;

/// <summary>
/// Full path of the distribution info file (Calvanex.edi).
/// </summary>
public interface ICalvanexEdiPathProvider
{
    string Get();
}

/// <summary>
/// Full path of the exclusive activation file (Calvanex.aat).
/// </summary>
public interface ICalvanexAatPathProvider
{
    string Get();
}
