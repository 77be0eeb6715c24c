namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The number of users a node's activation allows.
    /// </summary>
    public interface IUsersQuotaProvider
    {
        int MaxUsers { get; }
    }
}
