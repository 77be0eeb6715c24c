/*
 * Turns a serialized request string into an encrypted Base64 payload for the distribution service.
 * MakeAsync gzips the UTF-8 text and reads a PKCS#1 RSA public key from the configured path. It
 * makes a random password and salt, encrypts the password with RSA-OAEP and the compressed data
 * with AES-256-CBC under a key derived from them by PBKDF2-SHA256, and packs everything into a
 * single binary record.
 */
using Calvanex.Sub.Domain.Exceptions;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultCoursesUpdateRequestFactory : ICoursesUpdateRequestFactory
{
    private readonly ISubConfiguration _configuration;

    public DefaultCoursesUpdateRequestFactory(ISubConfiguration configuration)
    {
        _configuration = configuration;
    }

    public async Task<string> MakeAsync(
        string serialized,
        CancellationToken cancellationToken)
    {
        // payloadLength is the uncompressed UTF-8 byte count, not the gzip size.
        var (compressedPayload, payloadLength) = Compress(serialized);
        var publicKey =
            await File.ReadAllBytesAsync(_configuration.RSAPublicKeyPath, cancellationToken);

        var (password, salt) = MakePasswordAndSalt();

        var (encryptedPayload, encryptedPassword, iv) =
            Encrypt(compressedPayload, publicKey, password, salt);

        return MakeRequest(encryptedPassword, salt, payloadLength, iv, encryptedPayload);
    }

    private static (byte[] bytes, int length) Compress(string serialized)
    {
        var serializedBytes = Encoding.UTF8.GetBytes(serialized);
        using var ms = new MemoryStream();
        using var gzipStream = new GZipStream(ms, CompressionMode.Compress);
        gzipStream.Write(serializedBytes, 0, serializedBytes.Length);
        // Closing flushes the gzip trailer into ms; reading ms before this would give truncated
        // data.
        gzipStream.Close();
        return (ms.ToArray(), serializedBytes.Length);
    }

    private static (byte[] password, byte[] salt) MakePasswordAndSalt()
    {
        var salt = RandomNumberGenerator.GetBytes(32);
        // A 128-byte password under OAEP with SHA-1 needs a modulus of at least 170 bytes, so a
        // 2048-bit key (256 bytes) fits it and a 1024-bit key (128 bytes) does not.
        var password = RandomNumberGenerator.GetBytes(128);
        return (password, salt);
    }

    private static (byte[] encryptedPayload, byte[] encryptedPassword, byte[] iv) Encrypt(
        byte[] payload,
        byte[] publicKey,
        byte[] password,
        byte[] salt)
    {
        using var rsa = new RSACryptoServiceProvider();
        rsa.ImportRSAPublicKey(publicKey, out _);
        var encryptedPassword = rsa.Encrypt(password, fOAEP: true);

        using var aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.KeySize = 256;
        // The AES key is 32 bytes derived from the password and salt with 20 iterations; the
        // receiver needs the decrypted password plus the salt to derive it again.
        using var saltGenerator = new Rfc2898DeriveBytes(password, salt, 20, HashAlgorithmName.SHA256);
        aes.Key = saltGenerator.GetBytes(32);
        // aes.IV is random per Aes instance and is returned so it can be sent along with the
        // ciphertext.
        using var aesEncryptor = aes.CreateEncryptor(aes.Key, aes.IV);
        return (aesEncryptor.TransformFinalBlock(payload, 0, payload.Length), encryptedPassword, aes.IV);
    }

    private static string MakeRequest(
        byte[] encryptedPassword,
        byte[] salt,
        int payloadLen,
        byte[] iv,
        byte[] encryptedPayload)
    {
        // Layout: 4-byte encrypted-password length, encrypted password, 32-byte salt, 4-byte
        // uncompressed length, 16-byte IV, ciphertext. BitConverter uses machine byte order. With
        // a 2048-bit key the header is 4+256+32+4+16 = 312 bytes.
        using var ms = new MemoryStream();
        ms.Write(BitConverter.GetBytes(encryptedPassword.Length));
        ms.Write(encryptedPassword);
        ms.Write(salt);
        ms.Write(BitConverter.GetBytes(payloadLen));
        ms.Write(iv);
        ms.Write(encryptedPayload);
        // InsertLineBreaks puts a line break after every 76 Base64 characters.
        return Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.InsertLineBreaks);
    }
}
