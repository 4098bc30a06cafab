/*
 * Contract for an RC4-style stream cipher with key and nonce setup, keystream dropping and
 * random-byte generation.
 */
using System.Security.Cryptography;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public interface IRc4Cryptography
    {
        public byte[] Encrypt(byte[] data);
        public byte[] Decrypt(byte[] data);
        public void Drop(uint length);
        public void SetKey(byte[] key, byte[] nonce);
        public byte[] GetRandomData(uint length);
    }
}
