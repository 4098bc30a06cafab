using Ralrarex.Common.Devices;
using Ixxat.Vci4.Bal.Can;
using ICanChannel = Ixxat.Vci4.Bal.Can.ICanChannel;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public partial class CanChannelApi
    {
        /// <summary>
        /// The channel counts time stamps in ticks of its clock divided by its counter divisor.
        /// </summary>
        private static decimal GetMicroSecondsPerTick(ICanChannel canChannel)
        {
            return 1000000m * canChannel.TimeStampCounterDivisor / canChannel.ClockFrequency;
        }

        /// <summary>
        /// Opens the controller of this channel's line and starts the line at 250 kbit/s until
        /// another rate is set or detected.
        /// </summary>
        private void InitChannelController(out ICanControl canController)
        {
            canController = (ICanControl)_busAccess.OpenSocket(Index, typeof(ICanControl));
            _currentIxxatBitRate = CanBitrate.Cia250KBit;
            canController.InitLine(CanOperatingModes.Standard | CanOperatingModes.Extended | CanOperatingModes.ErrFrame,
                _currentIxxatBitRate);
            canController.StartLine();
            State = MapState(canController.LineStatus);
        }
    }
}
