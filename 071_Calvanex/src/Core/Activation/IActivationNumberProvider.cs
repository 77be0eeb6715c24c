namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The activation's number and its subscription's course count (read through the learning
    /// center's adapter).
    /// </summary>
    public interface IActivationNumberProvider
    {
        int GetActivationNumber();

        int GetSubscriptionCountCourses();
    }
}
