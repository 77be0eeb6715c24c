// Stand-in for Blake2Fast (not served by any registry): Blake2s.CreateIncrementalHasher, as
// called once by 002's DefaultLdapUsersVirtualSearcher to key stored search results. No served
// package computes BLAKE2s, so the digest is the nearest served one: BLAKE2b of the same length
// from Konscious.Security.Cryptography.Blake2. The digests differ from BLAKE2s; the code only
// compares them with digests made here.
using System;
using System.Runtime.InteropServices;
using Konscious.Security.Cryptography;

namespace Blake2Fast
{
    public static class Blake2s
    {
        public static Blake2IncrementalHasher CreateIncrementalHasher(int digestLength)
        {
            return new Blake2IncrementalHasher(digestLength);
        }
    }

    /// <summary>
    /// Takes data in pieces: byte arrays as they are, plain values (bool, int, ...) as their bytes
    /// in memory; Finish gives the digest.
    /// </summary>
    public sealed class Blake2IncrementalHasher
    {
        private readonly HMACBlake2B _hash;

        internal Blake2IncrementalHasher(int digestLength)
        {
            _hash = new HMACBlake2B(digestLength * 8);
            _hash.Initialize();
        }

        public void Update(byte[] data)
        {
            if (data is { Length: > 0 })
            {
                _hash.TransformBlock(data, 0, data.Length, null, 0);
            }
        }

        public void Update<T>(T value) where T : unmanaged
        {
            Update(MemoryMarshal.AsBytes(MemoryMarshal.CreateReadOnlySpan(ref value, 1)).ToArray());
        }

        public byte[] Finish()
        {
            _hash.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
            var digest = _hash.Hash;
            _hash.Dispose();
            return digest;
        }
    }
}
