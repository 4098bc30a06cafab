/*
 * Both Encrypt overloads compute the SHA-512 hash of the text's UTF-8 bytes and return it as 128
 * uppercase hex characters; a null input returns null. The SecureString overload first copies the
 * text into a managed string through a BSTR, which it then frees.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;

namespace Ralrarex.Common.Utils
{
    public static class Security
    {
        public static string Encrypt(SecureString secure)
        {
            if (secure == null) return null;

            IntPtr bstr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(secure);

            var str = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(bstr);
            System.Runtime.InteropServices.Marshal.FreeBSTR(bstr);

            var hashAlgo = new System.Security.Cryptography.SHA512Managed();

            return GetStringFromHash(hashAlgo.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str)));
        }

        public static string Encrypt(string str)
        {
            if (str == null) return null;

            using (SHA512 shaM = new SHA512Managed())
            {
                return GetStringFromHash(shaM.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str)));
            }
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits; the bytes 0x0A and 0xFF give "0AFF".
        /// </summary>
        private static string GetStringFromHash(byte[] hash)
        {
            var result = new StringBuilder();
            for (var i = 0; i < hash.Length; i++)
            {
                result.Append(hash[i].ToString("X2"));
            }

            return result.ToString();
        }
    }
}
