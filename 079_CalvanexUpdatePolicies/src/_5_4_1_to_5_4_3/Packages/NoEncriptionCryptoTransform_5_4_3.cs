/*
 * Pass-through ICryptoTransform that copies input to output unchanged, used by
 * NoEncryptionCryptoService_5_4_3.
 */
using System;
using System.Security.Cryptography;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public class NoEncriptionCryptoTransform_5_4_3 : ICryptoTransform
    {
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // The count is capped at inputBuffer.Length, and the number of bytes copied is
            // returned as the output count.
            inputCount = Math.Min(inputBuffer.Length, inputCount);
            Array.Copy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            return inputCount;
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // Returns a fresh array of exactly inputCount bytes, which is empty when the count is
            // zero.
            byte[] outputBuffer = new byte[inputCount];
            Array.Copy(inputBuffer, inputOffset, outputBuffer, 0, inputCount);
            return outputBuffer;
        }

        public void Dispose()
        {
        }

        public bool CanReuseTransform
        {
            get { return true; }
        }

        public bool CanTransformMultipleBlocks
        {
            get { return true; }
        }

        /// <summary>
        /// Input and output blocks are both 0x4000 (16384 bytes), keeping the two sizes equal as a
        /// plain copy requires.
        /// </summary>
        public int InputBlockSize
        {
            get { return 0x4000; }
        }

        public int OutputBlockSize
        {
            get { return 0x4000; }
        }
    }
}
