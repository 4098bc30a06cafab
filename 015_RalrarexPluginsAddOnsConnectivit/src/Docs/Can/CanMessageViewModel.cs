/*
 * Wraps one CAN frame for display, computing each row string from the frame every time a property
 * is read. Data and permanent frames show a hex identifier and hex payload on a transparent
 * background. Error frames show "Error", the error type's description and a light pink background.
 * Any other message type makes those properties throw ArgumentOutOfRangeException. Timestamps are
 * shown relative to an optional base timestamp, which defaults to zero.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    using System;
    using System.Linq;
    using System.Windows.Media;
    using Ralrarex.Common.Devices.Can;
    using Ralrarex.Common.Utils;

    public class CanMessageViewModel
    {
        private readonly ulong _baseTimestamp;
        private readonly ICanFrame _message;

        public CanMessageViewModel(ICanFrame message, ulong? baseTimestamp = null, int index = 0)
        {
            // The row number is one-based: index 0 gives "1".
            Index = (index + 1).ToString();
            _message = message;
            _baseTimestamp = baseTimestamp ?? 0;
        }

        public string Index { get; }
        public string Id => GetIdString();
        public int Dlc => _message.Dlc;
        public string FormattedTimestamp => GetTimestamp();
        public string Data => GetDataString();
        public virtual Brush Background => GetBackground();
        /// <summary>
        /// Any direction other than Receive is shown as "TX".
        /// </summary>
        public string Direction => _message.Direction != Ralrarex.Common.Devices.Can.Direction.Receive ? "TX" : "RX";
        public string HwTimestamp => _message.TimestampMicroseconds.ToString();

        private string GetTimestamp()
        {
            // The larger value is always subtracted from the smaller one's counterpart because
            // both are ulong and the reverse order would wrap around; e.g. base 5000 µs and frame
            // 3500 µs gives 1.5 ms, shown with a leading "-".
            var tsIsInFuture = _baseTimestamp > _message.TimestampMicroseconds;

            double timespanMilliseconds = tsIsInFuture
                ? (_baseTimestamp - _message.TimestampMicroseconds) / 1000.0
                : (_message.TimestampMicroseconds - _baseTimestamp) / 1000.0;

            return (tsIsInFuture ? "-" : null) +
                   CultureUtils.ToPreciseTimeString(TimeSpan.FromMilliseconds(timespanMilliseconds));
        }

        private string GetIdString()
        {
            switch (_message.MessageType)
            {
                case MessageType.Data:
                case MessageType.Permanent:
                    // "X" gives uppercase hex without padding, so ID 0x1A shows as "1A".
                    return _message.Id.ToString("X");
                case MessageType.Error:
                    return "Error";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private Brush GetBackground()
        {
            switch (_message.MessageType)
            {
                case MessageType.Data:
                case MessageType.Permanent:
                    return Brushes.Transparent;
                case MessageType.Error:
                    return Brushes.LightPink;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private string GetDataString()
        {
            switch (_message.MessageType)
            {
                case MessageType.Data:
                case MessageType.Permanent:
                    // Each byte becomes two uppercase hex digits separated by spaces, e.g. {0x01,
                    // 0xAB} gives "01 AB".
                    return string.Join(" ", _message.Data.Select(b => $"{b:X2}"));
                case MessageType.Error:
                    return EnumUtils.GetDescription(_message.ErrorType);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
