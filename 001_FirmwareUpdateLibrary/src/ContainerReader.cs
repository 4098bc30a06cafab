/*
 * Reads a firmware container file and returns its decrypted payload only after the signature check
 * passes. DecryptFile first splits the file into a header, a metadata block and a payload,
 * rejecting it if the leading bytes differ from f.a. Decrypt then parses the metadata, looks up
 * the key by name, decodes the IV and signature from Base64, decrypts the payload with AesCipher
 * and verifies an RSA-PSS SHA-256 signature. Every failure surfaces as an exception, not as a null
 * or partial result.
 */
using System.Security.Cryptography;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat.Container;

internal class ContainerReader
{
    public byte[] DecryptFile(string path)
    {
        return Decrypt(ReadContainer(path));
    }

    private static void VerifySignature(byte[] data, byte[] signature)
    {
        if (!IsSignatureValid(data, signature, f.c))
        {
            throw new Exception(StringTable.bj(29321));
        }
    }

    private static byte[] Decrypt(ParsedContainer container)
    {
        ContainerMeta meta = FirmwareContainerLoader.ReadMetadata(container.Meta);
        var key = DecryptionKeys.GetKey(meta.Encryption.Key);
        var iv = Convert.FromBase64String(meta.Encryption.Iv);
        var signature = Convert.FromBase64String(meta.Signatures[StringTable.bj(29992)]);
        var data = DecryptPayload(container.Payload, key, iv);
        // Verification runs on the decrypted bytes, so the signature covers the plaintext; a
        // mismatch throws before any data is returned.
        VerifySignature(data, signature);
        return data;
    }

    private static byte[] DecryptPayload(byte[] payload, byte[] key, byte[] iv)
    {
        return AesCipher.Decrypt(payload, key, iv);
    }

    private static ParsedContainer ReadContainer(string path)
    {
        var bytes = File.ReadAllBytes(path);
        // Take does not throw on a short file; a file shorter than f.a yields a shorter array,
        // which then fails the comparison below.
        var magic = bytes.Take(f.a.Length).ToArray();
        if (!f.a.SequenceEqual(magic))
        {
            throw new InvalidOperationException(StringTable.bj(22857));
        }

        var checksum = BitConverter.ToUInt32(bytes, f.a.Length);
        var metaLength = BitConverter.ToInt32(bytes, ConstantLookup.bn(75));
        var meta = bytes.Skip(ConstantLookup.bn(10)).Take(metaLength).ToArray();
        // Everything after the header and the metaLength bytes of metadata is treated as the
        // payload.
        var payload = bytes.Skip(ConstantLookup.bn(10) + metaLength).ToArray();
        return new ParsedContainer(magic, checksum, metaLength, meta, payload);
    }

    private static bool IsSignatureValid(byte[] data, byte[] signature, string publicKeyPem)
    {
        using var rsa = RSA.Create();
        rsa.ImportFromPem(publicKeyPem);
        return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
    }

    internal class DecryptionKeys
    {
        public static byte[] GetKey(string name)
        {
            // An unknown key name makes the dictionary indexer throw KeyNotFoundException.
            return Keys[name];
        }

        private static readonly Dictionary<string, byte[]> Keys = new Dictionary<string, byte[]>
        {
            { StringTable.bj(29342), f.b }
        };
    }
}
