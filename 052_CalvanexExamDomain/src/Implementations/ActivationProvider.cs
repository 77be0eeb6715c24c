/*
 * Decides the activation state of the installation. An exclusive installation is reported first,
 * without reading the stored key. Otherwise the stored activation key is read and its readable
 * text is turned into bytes through a 32-symbol alphabet. Those bytes are decrypted with
 * TripleDES. A day count is read from the decrypted bytes and turned into an end date, and a flags
 * byte says whether the key is a trial or a subscription. Every outcome is returned as an
 * ActivationInfo that also carries the EDI file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using Calvanex.Package;

namespace Calvanex.Exam.Domain.Implementations
{
    public class ActivationProvider : IActivationProvider
    {
        /// <summary>
        /// Bit flags held in the last byte of the decrypted key; GetAsync reads only IsTrial and
        /// IsSubscription.
        /// </summary>
        [Flags]
        private enum CalvanexActivationKeyFlags : byte
        {
            Default = 0,
            // ReSharper disable UnusedMember.Local
            IsTrial = 1,
            IsNodeActivation = 2,
            IsSubscription = 4,
            // ReSharper restore UnusedMember.Local
            HasDaysAccess4MobileService = 8,
            HasTraining = 16,
            // ReSharper disable UnusedMember.Local
            IsCalvanex = 32,
            IsInternetVersion = 64,
            Flag8 = 128            
            // ReSharper restore UnusedMember.Local
        }

        private readonly IActivationKeyRepository _repository;
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;
        /// <summary>
        /// Thirty-two symbols, one for each 5-bit value; I, O, Q and W are not in the set, so a key
        /// that contains them fails to decode.
        /// </summary>
        private static char[] _alphabet = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'R', 'S', 'T', 'U', 'V', 'X', 'Y', 'Z', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        private static IDictionary<char, byte> _reverseAlphabet;

        private readonly ICalvanexEdiPathProvider _calvanexEdiPathProvider;

        public ActivationProvider(IActivationKeyRepository repository, IExclusiveActivationChecker exclusiveActivationChecker, ICalvanexEdiPathProvider calvanexEdiPathProvider)
        {
            _repository = repository;
            _exclusiveActivationChecker = exclusiveActivationChecker;
            _calvanexEdiPathProvider = calvanexEdiPathProvider;

			// Maps each symbol to its index from 0 to 31. The dictionary is static but is rebuilt
			// each time an instance is constructed.
			_reverseAlphabet = _alphabet.Select((c, i) => new { Char = c, Value = i })
				                        .ToDictionary(k => k.Char, v => (byte)v.Value);
        }

        public async Task<ActivationInfo> GetAsync()
        {
            var ediPath = _calvanexEdiPathProvider.Get();

            // Exclusive activation takes priority; the key repository is not read in that case.
            if (await _exclusiveActivationChecker.IsExclusive())
            {
                return new ActivationInfo(true, false, false, DateTime.MinValue, ediPath, false);
            }

            var key = await _repository.GetAsync();

            // A key that parses marks the installation activated. The end date is period days
            // after the start of 2000; for example, a period of 30 gives a date 30 days past that
            // base.
            if (TryParseActivationKey(key, out var period, out var flags))
            {
                return new ActivationInfo(false, true, flags.HasFlag(CalvanexActivationKeyFlags.IsSubscription),
                    new DateTime(2000, 1, 1).AddDays(period),
                    ediPath, flags.HasFlag(CalvanexActivationKeyFlags.IsTrial));
            }

            // A key that is missing or does not parse yields an inactive result with the minimum
            // date.
            return new ActivationInfo(false, false, false, DateTime.MinValue, ediPath, false);
        }

        /// <summary>
        /// Returns true only if the key decodes and decrypts. On any failure it returns false, with
        /// period left at 0 and flags left at Default.
        /// </summary>
        private bool TryParseActivationKey(string activationKey, out int period, out CalvanexActivationKeyFlags flags)
        {
            period = 0;
            flags = CalvanexActivationKeyFlags.Default;

            if (string.IsNullOrWhiteSpace(activationKey))
            {
                return false;
            }

            // Removes separators such as dashes or spaces, so that only alphanumeric characters
            // reach the decoder.
            activationKey =
                new string(activationKey.Where(char.IsLetterOrDigit).ToArray());
            
            if (activationKey == string.Empty)
            {
                return false;
            }

            var data = FromReadableKey(activationKey);

            if (data == null)
            {
                return false;
            }
            
            // Any exception in this block makes the key invalid, such as a padding error or a
            // decrypted buffer under 10 bytes when the period is read.
            try
            {
                var decoder = TripleDES.Create();
                
                decoder.BlockSize = 64;
                decoder.Key = new byte[24] /* KEY_PLACEHOLDER */;
                decoder.IV = new byte[8] /* IV_PLACEHOLDER */;

                byte[] decryptedData;
                
                using (var outStream = new MemoryStream())
                {
                    using (var cryptStream = new CryptoStream(outStream, decoder.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptStream.Write(data, 0, data.Length);
                        cryptStream.Flush();
                        // Closing the CryptoStream writes the final block and removes the padding;
                        // if outStream were read before this, the last block would be missing.
                        cryptStream.Close();
                        decryptedData = outStream.ToArray();
                    }
                }

                // Bytes 8 and 9 hold the period as an unsigned 16-bit value in the platform's byte
                // order.
                period = BitConverter.ToUInt16(decryptedData, 8);
                
                // Only buffers of 15 bytes or more carry flags, taken from their final byte;
                // shorter buffers keep Default.
                if (decryptedData.Length > 14)
                {
                    flags = (CalvanexActivationKeyFlags) decryptedData.Last();
                }
            }
            catch
            {
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Turns symbols into bytes, 5 bits per symbol with the most significant bits first, so 8
        /// symbols give 5 bytes (40 bits). Lowercase letters are matched as uppercase. Any
        /// alphanumeric character outside the alphabet makes the method return null.
        /// </summary>
        private byte[] FromReadableKey(string key)
        {
            var data = new List<byte>();

            foreach (var c in key)
            {
                if (char.IsLetterOrDigit(c))
                {
                    if (!_reverseAlphabet.TryGetValue(char.ToUpper(c), out var t))
                    {
                        return null;
                    }

                    data.Add(t);
                }
            }

            var i = 0;
            var t0 = 0;
            var parsed = new List<byte>();

            // Each pass handles up to 8 symbols with a fixed pattern of shifts. The cast to byte
            // drops any bits shifted above bit 7, and a check after each symbol stops the loop
            // when input runs out.
            while (true)
            {
                // The first symbol fills the top 5 bits of a byte. For example, 'B' (value 1)
                // becomes 8, and the top 3 bits of the next symbol complete that byte.
                t0 = data[i++] << 3;

                if (i == data.Count)
                {
                    break;
                }

                parsed.Add((byte)(t0 | data[i] >> 2));
                t0 = data[i++] << 6;

                if (i == data.Count)
                {
                    // If input ends right after the second symbol of a group, the byte just
                    // written is replaced by (first << 3) | second instead of the split form.
                    parsed[parsed.Count - 1] = (byte)((data[i - 2] << 3) | data[i - 1]);
                    break;
                }

                t0 |= data[i++] << 1;

                if (i == data.Count)
                {
                    break;
                }

                parsed.Add((byte)(t0 | data[i] >> 4));
                t0 = data[i++] << 4;

                if (i == data.Count)
                {
                    break;
                }

                parsed.Add((byte)(t0 | data[i] >> 1));
                t0 = data[i++] << 7;

                if (i == data.Count)
                {
                    // The same kind of replacement happens when input ends on the fifth symbol of
                    // a group: (fourth << 4) | fifth.
                    parsed[parsed.Count - 1] = (byte)((data[i - 2] << 4) | data[i - 1]);
                    break;
                }

                t0 |= data[i++] << 2;

                if (i == data.Count)
                {
                    break;
                }

                parsed.Add((byte)(t0 | data[i] >> 3));
                t0 = data[i++] << 5;

                if (i == data.Count)
                {
                    // When input ends on the seventh symbol, the last byte is rebuilt from the
                    // fifth, sixth and seventh symbols.
                    parsed[parsed.Count - 1] = (byte)((data[i - 3] << 7) | (data[i - 2] << 2) | data[i - 1]);
                    break;
                }

                parsed.Add((byte)(t0 | data[i++]));
            }

            return parsed.ToArray();
        }
    }
}
