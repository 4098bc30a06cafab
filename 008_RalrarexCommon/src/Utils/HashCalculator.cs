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
        /// SHA-256 of the text followed by the salt. A missing (null) salt gives no hash, so that a
        /// check whose salt is not at hand fails; a caller that wants no salt passes an empty one.
        /// </summary>
        public static string GetHashString(string text, string salt)
        {
            if (salt == null)
            {
                return null;
            }

            var hash = SHA256.HashData(Encoding.UTF8.GetBytes((text ?? string.Empty) + salt));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
