using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.J1939.Device.Parameters
{
    /// <summary>
    /// The name of the DBC message a signal belongs to.
    /// </summary>
    public class MessageNameMetadata : IMetaData<string>
    {
        public MessageNameMetadata(string messageName)
        {
            MessageName = messageName;
        }

        public string MessageName { get; }

        public string Value => MessageName;
    }
}
