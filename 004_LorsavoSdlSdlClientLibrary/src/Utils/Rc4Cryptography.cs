/*
 * Implements the RC4 stream cipher with a key made from key followed by nonce. SetKey resets the
 * state and must run before any other call; every later call advances the same keystream. Both
 * sides must consume keystream bytes in the same order for output to match.
 */
using System.Collections.Generic;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils;

public class Rc4Cryptography : IRc4Cryptography
{
    private readonly byte[] _sBox = new byte[Rc4KeyLength];
    private const ushort Rc4KeyLength = 256;

    private uint _positionI;
    private uint _positionJ;

    public byte[] Encrypt(byte[] data)
    {
        var result = new List<byte>();
        // XORs each byte with the next keystream byte; applying the same step again restores the
        // input, so Decrypt reuses it.
        for (uint i = 0; i < data.Length; i++)
        {
            result.Add((byte) (CalculatePermutation() ^ data[i]));
        }

        return result.ToArray();
    }

    public byte[] Decrypt(byte[] data)
    {
        return Encrypt(data);
    }

    /// <summary>
    /// Discards length keystream bytes so both sides can skip the same amount.
    /// </summary>
    public void Drop(uint length)
    {
        for (uint i = 0; i < length; i++)
        {
            CalculatePermutation();
        }
    }

    public byte[] GetRandomData(uint length)
    {
        var result = new List<byte>();
        for (uint i = 0; i < length; i++)
        {
            result.Add((byte) CalculatePermutation());
        }

        return result.ToArray();
    }

    /// <summary>
    /// Rebuilds the 256-byte state from scratch, so calling it again restarts the keystream.
    /// </summary>
    public void SetKey(byte[] key, byte[] nonce)
    {
        uint j = 0;
        var keyLength = key.Length;
        var nonceLength = nonce.Length;

        _positionI = 0;
        _positionJ = 0;

        for (var i = 0; i < Rc4KeyLength; i++)
        {
            _sBox[i] = (byte) i;
        }

        for (uint i = 0; i < Rc4KeyLength; i++)
        {
            // Walks key then nonce cyclically: with a 16-byte key and 8-byte nonce, i = 20 gives
            // index 20, which reads nonce[4].
            var index = (byte) (i % (keyLength + nonceLength));
            var indexKey = index < keyLength ? key[index] : nonce[index - keyLength];
            j = (j + _sBox[i] + indexKey) % Rc4KeyLength;
            Swap(_sBox, i, j);
        }
    }

    private static void Swap(byte[] s, uint i, uint j)
    {
        var temp = s[i];
        s[i] = s[j];
        s[j] = temp;
    }

    /// <summary>
    /// Each call advances both positions by one step and returns the next keystream byte, always
    /// below 256.
    /// </summary>
    private ushort CalculatePermutation()
    {
        _positionI = (_positionI + 1) % Rc4KeyLength;
        _positionJ = (_positionJ + _sBox[_positionI]) % Rc4KeyLength;
        Swap(_sBox, _positionI, _positionJ);

        return _sBox[(_sBox[_positionI] + _sBox[_positionJ]) % Rc4KeyLength];
    }
}
