/*
 * Immutable raw event fields as read from the master. MasterApi.MapEvent shifts the Mode and Type
 * bits and casts all fields into the common Event type.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class IoLinkEvent
    {
        public IoLinkEvent(byte mode, byte type, byte instance, int code)
        {
            Mode = mode;
            Type = type;
            Instance = instance;
            Code = code;
        }

        public byte Mode { get; }
        public byte Type { get; }
        public byte Instance { get; }
        public int Code { get; }
    }
}
