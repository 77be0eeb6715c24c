/*
 * Flag set of material kinds, one bit each from 1 up to 64.
 */
using System;

namespace Calvanex.Domain.Catalogue
{
    [Flags]
    public enum MaterialType
    {
        None = 0,
        Course = 1 << 0,
        Normative = 1 << 1,
        Training = 1 << 2,
        PersonalGeneratedExam = 1 << 3,
        Material = 1 << 4,
        Scorm = 1 << 5,
        ScormExternal = 1 << 6,
        /// <summary>
        /// Both is 3 (Course | Normative) and All is 7, adding Training; neither includes the bits
        /// from PersonalGeneratedExam upward.
        /// </summary>
        Both = Course | Normative,
        All = Course | Normative | Training
    }
}
