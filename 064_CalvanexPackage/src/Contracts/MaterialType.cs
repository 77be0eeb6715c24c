using System;
using JetBrains.Annotations;

namespace Calvanex.Package.Contracts;

/// <summary>
/// Datbase related descriptor of material.
/// </summary>
[PublicAPI]
[Flags]
public enum MaterialType
{
    /// <summary>
    /// Magic value = 0;
    /// </summary>
    None = 0,

    /// <summary>
    /// Material is course.
    /// </summary>
    Course = 1,

    /// <summary>
    /// Material is normative.
    /// </summary>
    Normative = 2,

    /// <summary>
    /// Material is training.
    /// </summary>
    Training = 4,

    /// <summary>
    /// All scopes used for courses or normatives.
    /// </summary>
    Both = Course | Normative,

    /// <summary>
    /// All scopes.
    /// </summary>
    All = Both | Training,

    /// <summary>
    /// Names the catalogue generator uses: course material, and web training (a training).
    /// </summary>
    Courses = Course,
    WebTest = Training
}
