/*
 * Subclasses ActivationCodeInfo and adds no members of its own.
 */
namespace Rendarel.Notifications.Email.Contracts
{
    public class EmptyActivationCodeInfo : ActivationCodeInfo
    {
    }
}
