/*
 * Asynchronously supplies an ActivationInfo value.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain;

public interface IActivationProvider
{
    Task<ActivationInfo> GetAsync();
}
