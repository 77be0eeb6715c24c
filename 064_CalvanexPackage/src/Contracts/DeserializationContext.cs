/*
 * Carries the package file name and the crypto factory into PackageFile.OnDeserialized through the
 * serializer's context.
 */
namespace Calvanex.Package.Contracts;

internal class DeserializationContext
{
    public string FileName { get; set; }
    public ICryptoTransformFactory CryptoTransformFactory { get; set; }
}
