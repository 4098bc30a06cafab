/*
 * Turns one CANopen event into a read-only trace row. The constructor formats the node id,
 * timestamp, function, details and frame text once. It also picks a background brush from the
 * event's concrete type. Only Frames stays live and reads the event each time it is accessed.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    using Ralrarex.Common.Devices.Can;
    using Ralrarex.Common.Devices.CanOpen;
    using Ralrarex.Common.Devices.CanOpen.Safety;
    using Ralrarex.Common.Tracing;
    using Ralrarex.Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using Ralrarex.Common.Devices.CanOpen.Pdo;

    public class CanOpenEventViewModel
    {
        private readonly ICanOpenEvent _canOpenEvent;

        public CanOpenEventViewModel(ICanOpenEvent canOpenEvent, ulong timestamp)
        {
            _canOpenEvent = canOpenEvent;

            NodeId = _canOpenEvent.NodeId.ToString();
            // Dividing by 1000.0 treats the input as microseconds, so 2500 becomes 2.5 ms. A null
            // from the formatter becomes an empty string.
            Timestamp = TimeSpan.FromMilliseconds(timestamp/ 1000.0).ToPreciseTimeString() ?? "";
            Function = _canOpenEvent.GetFunction();
            Details = _canOpenEvent.GetDetails();
            CanFrames = _canOpenEvent.GetCanFrames();

            InitBackground();
        }

        public string Timestamp { get; }

        public string NodeId { get; }

        public string Function { get; }

        public string Details { get; }

        public Brush Background { get; private set; }

        public string CanFrames { get; }

        /// <summary>
        /// Unlike the CanFrames text taken once in the constructor, this reads the event's frames
        /// on every access.
        /// </summary>
        public IEnumerable<ICanFrame> Frames => _canOpenEvent.CanFrames;

        private void InitBackground()
        {
            // The first matching type wins. An event that matches no case leaves Background null.
            // SDO events that carry an abort code get the abort brush instead of the normal SDO
            // brush.
            switch (_canOpenEvent)
            {
                case EmcyMessage _:
                    Background = CanOpenTracePalette.EmcyBrush;
                    break;
                case NmtEvent _:
                    Background = CanOpenTracePalette.NmtBrush;
                    break;
                case TxPdoEvent _:
                    Background = CanOpenTracePalette.TxPdoBrush;
                    break;
                case SrdoIndication _:
                    Background = CanOpenTracePalette.SrdoBrush;
                    break;
                case SyncEvent _:
                    Background = CanOpenTracePalette.SyncBrush;
                    break;
                case HeartBeatEvent _:
                    Background = CanOpenTracePalette.HeartbeatBrush;
                    break;
                case SdoEvent sdoEvent:
                    Background = sdoEvent.AbortCode.HasValue ? CanOpenTracePalette.SdoAbortBrush : CanOpenTracePalette.SdoBrush;
                    break;
            }
        }
    }
}
