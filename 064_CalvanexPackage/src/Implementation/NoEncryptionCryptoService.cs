/*
 * A crypto factory whose transforms copy bytes unchanged. The writer still takes its CryptoStream
 * path and writes flag zero, but the stored bytes equal the plain ones.
 */
using System.Security.Cryptography;

namespace Calvanex.Package.Implementation;

public class NoEncryptionCryptoService : ICryptoTransformFactory
{
    public ICryptoTransform MakeEncryption()
    {
        return new NoEncryptionCryptoTransform();
    }

    public ICryptoTransform MakeDecryption()
    {
        return new NoEncryptionCryptoTransform();
    }
}

public class NoEncryptionCryptoTransform : ICryptoTransform
{
    public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
    {
        // The count is capped at the input buffer's length before copying.
        inputCount = Math.Min(inputBuffer.Length, inputCount);
        Array.Copy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
        return inputCount;
    }

    public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
    {
        // The final block is copied into a new array of exactly inputCount bytes.
        var output = new byte[inputCount];
        Array.Copy(inputBuffer, inputOffset, output, 0, inputCount);
        return output;
    }

    public void Dispose()
    {
    }

    public bool CanReuseTransform => true;

    public bool CanTransformMultipleBlocks => true;

    /// <summary>
    /// With 16 KiB blocks and CanTransformMultipleBlocks set, CryptoStream passes data through in
    /// large chunks.
    /// </summary>
    public int InputBlockSize => 16 * 1024;

    public int OutputBlockSize => 16 * 1024;
}
