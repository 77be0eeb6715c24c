/*
 * Kinds of link. Scorm is zero and the default, and Training is one.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public enum LinkType
    {
        Scorm,
        Training
    }
}
