namespace Calvanex.Core.Activation
{
    /// <summary>
    /// What the node's activation key grants the catalogue: its activation number and the number of
    /// courses its subscription holds.
    /// </summary>
    public interface IActivationNumberProvider
    {
        int GetActivationNumber();

        int GetSubscriptionCountCourses();
    }
}
