using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Salted hashes of texts, as lower-case hex strings.
    /// </summary>
    public static class HashCalculator
    {
        /// <summary>
        /// SHA-256 of the text followed by the salt (a null salt adds nothing).
        /// </summary>
        public static string GetHashString(string text, string salt)
        {
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes((text ?? string.Empty) + salt));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
