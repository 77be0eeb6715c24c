/*
 * Supplies an ICryptoService whose transforms pass bytes through unchanged. MaterialLoaderBase
 * uses it as its default crypto service.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using JALNOTIX.Core.Security;

namespace Calvanex.Courses.Security
{
  public class NoEncryptionCryptoService : ICryptoService
  {
    public NoEncryptionCryptoService()
    { }
    public ICryptoTransform CreateCryptoTransform(CryptoDirection direction)
    {
      // The direction is ignored, and a new transform is returned on every call.
      return new NoEncriptionCryptoTransform();
    }
  }

  public class NoEncriptionCryptoTransform : ICryptoTransform
  {
    public NoEncriptionCryptoTransform()
    { }

    public void Dispose()
    { }

    public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
    {
      // Clamps the count to the whole buffer length. With offset 0, a request for 20000 bytes from
      // a 16384-byte buffer copies and reports 16384.
      inputCount = Math.Min(inputBuffer.Length, inputCount);
      Array.Copy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
      return inputCount;
    }

    public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
    {
      byte[] outputBuffer = new byte[inputCount];
      Array.Copy(inputBuffer, inputOffset, outputBuffer, 0, inputCount);
      return outputBuffer;
    }

    public bool CanReuseTransform { get { return true; } }
    public bool CanTransformMultipleBlocks { get { return true; } }
    /// <summary>
    /// Blocks are 16 × 1024 = 16384 bytes in both directions.
    /// </summary>
    public int InputBlockSize { get { return 16 * 1024; } }
    public int OutputBlockSize { get { return 16 * 1024; } }
  }
}
