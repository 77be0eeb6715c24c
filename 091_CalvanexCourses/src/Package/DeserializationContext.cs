/*
 * Passes package file name and crypto service to deserialized PackageFile objects.
 */
using Calvanex.Courses.Security;

namespace Calvanex.Courses.Package
{
    internal class DeserializationContext
    {
        public string FileName { get; set; }

        public ICryptoService CryptoService { get; set; }
    }
}
