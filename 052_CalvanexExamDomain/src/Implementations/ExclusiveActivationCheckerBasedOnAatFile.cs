/*
 * Decides whether this installation holds an exclusive activation by decrypting a file at a
 * provided path and comparing its plaintext with an expected byte sequence. A missing input or any
 * failure while reading yields false instead of an exception.
 */
using System.Security.Cryptography;
using Calvanex.Package;

namespace Calvanex.Exam.Domain.Implementations;

public class ExclusiveActivationCheckerBasedOnAatFile : IExclusiveActivationChecker
{
    /// <summary>
    /// Static, so the values set in each constructor are shared by every instance.
    /// </summary>
    private static Guid _prefix;
    private static Guid _postfix;
    private readonly ICryptoProvider _cryptoProvider;
    private readonly IDistributionInfoProvider _distributionInfoProvider;
    private readonly ICalvanexAatPathProvider _calvanexAatPathProvider;

    public ExclusiveActivationCheckerBasedOnAatFile(
        ICryptoProvider cryptoProvider,
        IDistributionInfoProvider distributionInfoProvider,
        ICalvanexAatPathProvider calvanexAatPathProvider
    )
    {
        _cryptoProvider = cryptoProvider;
        _distributionInfoProvider = distributionInfoProvider;
        _prefix = new Guid("17a45dc2-6b10-40a1-b2cc-9326adc04665");
        _postfix = new Guid("b4bb64aa-dcc2-4572-ba13-acfbb6d0b5d8");
        _calvanexAatPathProvider = calvanexAatPathProvider;
    }

    public async Task<bool> IsExclusive()
    {
        var distributionInfo = await _distributionInfoProvider.GetAsync();
        if (distributionInfo == null)
        {
            return false;
        }

        var path = _calvanexAatPathProvider.Get();
        if (!File.Exists(path))
        {
            return false;
        }

        try
        {
            using var localFile = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            using var memoryStream = new MemoryStream();
            using (var cryptoStream = new CryptoStream(localFile, _cryptoProvider.Get().CreateDecryptor(),
                       CryptoStreamMode.Read))
            {
                // CopyTo reads the stream to its end, so the memory stream holds the full
                // plaintext once this block closes.
                cryptoStream.CopyTo(memoryStream);
            }

            // The expected plaintext is the 16 prefix GUID bytes, then the distribution id bytes,
            // then the 16 postfix GUID bytes; any difference in length or content returns false.
            return _prefix.ToByteArray()
                .Concat(distributionInfo.GetDistributionIdAsBytes())
                .Concat(_postfix.ToByteArray())
                .SequenceEqual(memoryStream.ToArray());
        }
        catch
        {
            // Any exception, including a CryptographicException from decryption, returns false.
            return false;
        }
    }
}
