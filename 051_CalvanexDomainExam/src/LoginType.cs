/*
 * Two login modes: Password (1) and SelectFromList (2).
 */
namespace Calvanex.Domain.Exam {
    public enum LoginType {
        Password = 1,

        SelectFromList,
    }
}
