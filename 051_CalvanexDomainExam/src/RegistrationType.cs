/*
 * Four registration modes numbered 0 to 3, starting with Anonymous.
 */
namespace Calvanex.Domain.Exam {
    public enum RegistrationType {
        Anonymous = 0,

        PreRegistration,

        ByFullName,

        ByFullNameExpanded
    }
}
