/*
 * Opens packages read-only. Read mounts a CryptoPackageReader over an existing file, and Create
 * always throws NotSupportedException.
 */
using System;
using System.IO;

using JALNOTIX.Core.Packing;

namespace Calvanex.Core.Packing
{
    public class CalvanexPackageProvider : IPackageProvider
    {
        public IPackageReader Read(string packagePath)
        {
            MountablePackageReader reader = new MountablePackageReader();
            // A missing file yields an empty reader with nothing mounted, not an exception.
            if (File.Exists(packagePath))
            {
                CryptoPackageReader cryptoPackage = new CryptoPackageReader(packagePath);
                reader.Mount(cryptoPackage);
            }
            return reader;
        }

        public IPackageWriter Create(string packagePath)
        {
            throw new NotSupportedException();
        }
    }
}
