namespace Calvanex.Supervisor.Domain.ValueObjects
{
    /// <summary>
    /// The root activation key's info as the catalogue keeps it in GlobalStorage (JSON).
    /// </summary>
    public class RootActivationKeyInfo
    {
        public string EncryptedQuota { get; set; }
    }
}
