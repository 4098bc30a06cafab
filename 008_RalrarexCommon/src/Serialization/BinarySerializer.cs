/*
 * Serializes objects to and from a stream with BinaryFormatter. Begin stores the caller's stream,
 * and a null argument keeps the current one. End forgets the stream without closing it. Without a
 * stream, Serialize returns false and Deserialize returns null.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ralrarex.Common.Serialization
{
    public class BinarySerializer : IStreamSerializer, ISerializer
    {
        private readonly IFormatter _formatter;
        private Stream _stream;

        public BinarySerializer()
        {
            _formatter = new BinaryFormatter();
        }

        public void Begin(Stream openStream)
        {
            if (openStream == null)
                return;
            _stream = openStream;
        }

        public void End()
        {
            if (_stream == null)
                return;
            _stream = null;
        }

        public bool Serialize(object obj)
        {
            if (_stream == null)
                return false;
            _formatter.Serialize(_stream, obj);
            return true;
        }

        public object Deserialize()
        {
            return _stream == null ? null : _formatter.Deserialize(_stream);
        }
    }
}
