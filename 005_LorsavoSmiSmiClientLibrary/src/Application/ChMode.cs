/*
 * Immutable holder that pairs a port and a channel with one of four channel modes and an on/off
 * state, all fixed at construction.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class ChMode
    {
        public enum ChModes : byte
        {
            Input,
            Output,
            Iol,
            Edsk
        }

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
