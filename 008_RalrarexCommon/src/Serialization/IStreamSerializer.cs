using System.IO;

namespace Ralrarex.Common.Serialization
{
    /// <summary>
    /// A serializer that works on a stream between Begin and End.
    /// </summary>
    public interface IStreamSerializer
    {
        void Begin(Stream openStream);

        void End();
    }
}
