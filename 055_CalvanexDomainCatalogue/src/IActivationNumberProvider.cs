/*
 * Exposes two read-only integers: an activation number and a subscription course count.
 */
namespace Calvanex.Domain.Catalogue
{
    public interface IActivationNumberProvider
    {
        int ActivationNumber { get; } 
        int SubscriptionCountCourses { get; } 
    }
}
