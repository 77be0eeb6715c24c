using System;
using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Courses;

/// <summary>
/// Source of the original file, material was built from.
/// </summary>
[PublicAPI]
[Flags]
public enum CourseSource
{
    /// <summary>
    /// Comercial material (/,)
    /// </summary>
    Commercial = 1,

    /// <summary>
    /// Material was created manually by user.
    /// </summary>
    CreatedByUser = 2,

    /// <summary>
    /// Material was generated manually by user from normative.
    /// </summary>
    GeneratedByUser = 4,
    
    /// <summary>
    /// Material was generated automatically from normative.
    /// </summary>
    GeneratedFromNormatives = 8,

    /// <summary>
    /// Catalogue built by the cross-platform services. Its own bit, above the legacy catalogue
    /// bits (16 is taken there by courses generated from tags).
    /// </summary>
    CrossPlatform = 32,

    /// <summary>
    /// Material was created manually by user &amp; materials was generated manually by user from normative.
    /// </summary>
    Personal = CreatedByUser | GeneratedByUser,

    /// <summary>
    /// Combined non comercial scope.
    /// </summary>
    [Obsolete("DON'T USE THIS.")]
    NonCommercial = Personal | GeneratedFromNormatives,

    /// <summary>
    /// All values.
    /// </summary>
    Any = Commercial | NonCommercial
}
