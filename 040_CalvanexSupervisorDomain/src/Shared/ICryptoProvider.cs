using System.Security.Cryptography;

namespace Calvanex.Supervisor.Shared
{
    /// <summary>
    /// Gives the symmetric algorithm, with its key, that a kind of activation data is encrypted
    /// with.
    /// </summary>
    public interface ICryptoProvider
    {
        SymmetricAlgorithm Get();
    }
}
