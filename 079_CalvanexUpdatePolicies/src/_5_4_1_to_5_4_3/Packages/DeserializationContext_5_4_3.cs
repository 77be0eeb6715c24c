/*
 * Carries the package file name and crypto service into protobuf deserialization callbacks.
 */
namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    internal class DeserializationContext_5_4_3
    {
        public string FileName { get; set; }
        public ICryptoService_5_4_3 CryptoService { get; set; }
    }
}
