/*
 * Identifies an object by an id together with a version number.
 */
using System;

namespace Calvanex.Package.Contracts.Courses;

public interface IUnique
{
    Guid Id { get; }
    int Version { get; }
}
