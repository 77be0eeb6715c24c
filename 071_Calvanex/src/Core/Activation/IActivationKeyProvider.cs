namespace Calvanex.Core.Activation
{
    /// <summary>
    /// Reads and stores the activation key of a node.
    /// </summary>
    public interface IActivationKeyProvider
    {
        string GetActivationKey(string nodeName);

        void SetActivationKey(string nodeName, string activationKey);
    }
}
