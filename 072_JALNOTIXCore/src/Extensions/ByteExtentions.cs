/*
 * Reinterprets a byte array as raw UTF-16 code units, two bytes per char, the reverse of
 * StringExtentions.GetBytes.
 */
using System;

namespace JALNOTIX.Core.Extensions
{
    public static class ByteExtentions
    {
        #region Method(s)

        public static string GetString(this byte[] bytes)
        {
            char[] chars =
             new char[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        #endregion Method(s)
    }
}
