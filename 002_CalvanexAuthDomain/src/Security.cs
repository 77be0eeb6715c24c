/*
 * Holds the process-wide identity key pair and decrypts Base64 passwords with XSalsa20-Poly1305.
 * LoadIdentityKeyPairAsync polls a distribution info provider until it returns both keys, then
 * publishes them into volatile static fields so other threads see them. DecryptPassword does not
 * use those fields.
 */
using NaCl;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain
{
public static class Security
{
    public static volatile byte[] PrivateIK;
    public static volatile byte[] PublicIK;

    public static string DecryptPassword(string password)
    {
        var key = new byte[32];
        using var xSalsa20Poly1305 = new XSalsa20Poly1305(key);
        var bytes = Convert.FromBase64String(password);
        // The decoded bytes are a 24-byte nonce followed by ciphertext ending in a 16-byte
        // Poly1305 tag, so 40 decoded bytes hold an empty password. Fewer makes the plaintext
        // length negative, and the allocation throws.
        var nonce = bytes.Take(24).ToArray();
        var cipherText = bytes.Skip(24).ToArray();
        var decrypted = new byte[cipherText.Length - 16];
        // A failed tag check raises a bare Exception with no message.
        if (!xSalsa20Poly1305.TryDecrypt(decrypted, cipherText, nonce))
        {
            throw new Exception();
        }

        return Encoding.UTF8.GetString(decrypted, 0, decrypted.Length);
    }

    public static async Task LoadIdentityKeyPairAsync(IDistributionInfoProvider distributionInfoProvider, CancellationToken cancellationToken)
    {
        // Up to 200 attempts spaced 1.5 seconds apart, roughly five minutes of waiting. If none
        // succeeds, the method returns quietly and the fields keep their previous values.
        for (var i = 0; i < 200; i++)
        {
            try
            {
                var identidyKeyPairCache = await distributionInfoProvider.FetchAsync(cancellationToken);
                // A result missing either key counts as a failed attempt, as does any exception
                // thrown by the fetch.
                if (identidyKeyPairCache.PrivateIK is { Length: > 0 } && identidyKeyPairCache.PublicIK is { Length: > 0 })
                {
                    PrivateIK = identidyKeyPairCache.PrivateIK;
                    PublicIK = identidyKeyPairCache.PublicIK;
                    break;
                }
            }
            catch { }

            // The delay sits outside the try, so cancellation during it ends the loop with an
            // exception.
            await Task.Delay(1500, cancellationToken);
        }
    }
}
}
