using System;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// Flags enum: Both is Course|Normative (3) and All adds Training (7). A new member needs its
    /// own bit.
    /// </summary>
    [Flags]
    public enum MaterialType
    {
        None = 0,
        Course = 1 << 0,
        Normative = 1 << 1,
        Training = 1 << 2,
        PersonalGeneratedExam = 1 << 3,
        Material = 1 << 4,
        Test = 1 << 5,
        SelfTraining = 1 << 6,
        CalvanexManager = 1 << 7,
        Normal = 1 << 8,
        Scorm = 1 << 9,
        ScormExternal = 1 << 10,
        Both = Course | Normative,
        All = Course | Normative | Training
    }
}
