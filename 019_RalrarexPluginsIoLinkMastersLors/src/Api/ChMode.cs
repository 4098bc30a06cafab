/*
 * Immutable description of one channel's mode on a port, using byte-backed enum values 0 to 3 and
 * a boolean State set once in the constructor.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class ChMode
    {
        public enum ChModes : byte
        {
            Input = 0,
            Output = 1,
            Iol = 2,
            Edsk = 3
        };

        public ChMode(byte port, byte channel, ChModes mode, bool state)
        {
            Port = port;
            Channel = channel;
            Mode = mode;
            State = state;
        }

        public byte Port { get; }
        public byte Channel { get; }
        public ChModes Mode { get; }
        public bool State { get; }
    }
}
