/*
 * Raised when a module assembly has no embedded resource ending in Manifest.xml.
 */
using System;

namespace JALNOTIX.Core
{
    public class ManifestNotFoundException : Exception
    {
        public ManifestNotFoundException()
            : base("Embedded resource named 'Manifest.xml' wasn't found")
        {
        }
    }
}
