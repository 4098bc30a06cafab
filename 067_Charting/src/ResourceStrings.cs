/*
 * Reads an embedded resource once into a dictionary of strings and serves them through
 * ResourceStrings.Get, keyed by a number derived from each entry's stream offset.
 */
using System.IO;
using System.Reflection;
using System.Collections.Generic;

internal sealed class ResourceStrings
{
	private delegate string StringDecoder(int index);

	public static string Get(int index)
	{
		return StringTable.Instance.Get(index);
	}

	public static string Decode(int key)
	{
		char[] chars = "".ToCharArray();
		int i = chars.Length;
		while (--i >= 0)
		{
			// XOR with 90 and key is its own inverse, so applying the same key twice restores the
			// input.
			chars[i] = (char)(chars[i] ^ 90 ^ key);
		}
		return new string(chars);
	}

	private sealed class StringTable
	{
		private static readonly StringDecoder resourceNameDecoder = Decode;
		public static readonly StringTable Instance = new StringTable();
		private Dictionary<int, string> contents;

		private StringTable()
		{
			Stream stream = lpkhf.dizcy(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceNameDecoder(0)));
			long length = stream.Length;
			BinaryReader reader = new BinaryReader(stream);
			contents = new Dictionary<int, string>();
			while (stream.Position < length)
			{
				// The key uses the position before ReadString advances it: (offset + 50) XOR
				// 13801, so offset 0 gives 13787.
				contents.Add(((int)stream.Position + 50) ^ 13801, reader.ReadString());
			}
		}

		public string Get(int index)
		{
			// An index not in the table throws KeyNotFoundException.
			return contents[index];
		}
	}
}
