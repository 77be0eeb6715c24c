/*
 * Internal contract for objects with a readable and writable code string.
 */
namespace Calvanex.Briefing.Domain {
    internal interface ICode {
        string Code { get; set; }
    }
}
