/*
 * Wraps one channel of a CAN interface opened through the Ixxat VCI4 bus access layer and exposes
 * it as an ICanChannelApi. The constructor opens the channel socket, gets a message reader and
 * writer, and brings up the controller. Bitrate changes, Reset and DetectBaudRate each stop,
 * reset, reinitialise and restart the controller line while holding _lock. Transmit queues frames
 * with self-reception on, and Trigger, called repeatedly from outside, drains the reader. Trigger
 * reports echoed frames as sent, other data and error frames as received, and status frames as
 * State changes. CalculateTimeStamp widens the 32-bit hardware timestamps to 64 bits across
 * counter wraps.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;
using ICanChannel = Ixxat.Vci4.Bal.Can.ICanChannel;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public partial class CanChannelApi : ICanChannelApi
    {
        private readonly IBalObject _busAccess;
        private readonly ICanChannel _canChannel;
        private readonly ICanControl _canController;
        private readonly object _lock;
        private readonly ICanMessageReader _messageReader;
        private readonly ICanMessageWriter _messageWriter;
        /// <summary>
        /// Scale factor from hardware timestamp ticks to microseconds, read once from the channel;
        /// CalculateTimeStamp multiplies by it.
        /// </summary>
        private readonly decimal _microSecondsPerTick;

        private CanBitrate _currentIxxatBitRate;
        /// <summary>
        /// Previous raw 32-bit timestamp; a smaller new value is taken as a counter wrap.
        /// </summary>
        private uint _lastReceivedTimestamp;
        private DeviceState _state;
        /// <summary>
        /// Offset added to every raw timestamp after wraps; it only grows for the lifetime of this
        /// object.
        /// </summary>
        private ulong _timestampRolloverSum;

        public CanChannelApi(int canChannelIndex, IBalObject busAccess)
        {
            _busAccess = busAccess;
            _lock = new object();
            _canChannel = (ICanChannel)busAccess.OpenSocket(canChannelIndex, typeof(ICanChannel));
            _canChannel.Init(4096, 128);

            _messageReader = _canChannel.GetMessageReader();
            _messageReader.Threshold = 1;

            _messageWriter = _canChannel.GetMessageWriter();
            _messageWriter.Threshold = 1;

            Index = canChannelIndex;
            // True only for the channel at index 1; the value is fixed at construction.
            IsAlreadyInUse = Index == 1;

            _microSecondsPerTick = GetMicroSecondsPerTick(_canChannel);
            // _canController is readonly and assigned only through this out parameter, which the
            // language allows only inside a constructor.
            InitChannelController(out _canController);
            
        }

        public IEnumerable<BaudRate> SupportedBaudRates { get; } = Utils.CiaBaudRates;

        public DeviceState State
        {
            get => _state;
            set
            {
                // The event fires only on a real change, so repeated status frames that map to the
                // same state raise nothing.
                if (_state != value)
                {
                    _state = value;
                    StateChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public BaudRate CurrentBaudRate
        {
            get
            {
                // The lock keeps this read consistent with SetCurrentBitRate and DetectBaudRate,
                // which replace the bitrate under the same lock.
                lock (_lock)
                {
                    return Utils.ConvertToBaudRate(_currentIxxatBitRate);
                }
            }
            // Converts to the Ixxat bitrate and restarts the line only if it differs from the
            // current one.
            set => SetCurrentBitRate(value);
        }

        public string Name { get; }

        public bool IsAlreadyInUse { get; }

        public int Index { get; }

        public bool CanDetectBaudRate => false;

        public event System.EventHandler<CanFrameReceivedEventArgs> CanFrameReceived;

        public event System.EventHandler<CanFrameSentEventArgs> CanFrameSent;

        public event System.EventHandler StateChanged;

        public void Transmit(CanFrame sampleValue)
        {
            var message = (ICanMessage)IxxatLoader.VciServer.MsgFactory.CreateMsg(typeof(ICanMessage));
            message.TimeStamp = 0;
            message.Identifier = sampleValue.Id;
            // Self-reception makes the controller return this frame through the reader, where
            // Trigger reports it as sent rather than received.
            message.SelfReceptionRequest = true;
            if (sampleValue.ExtendedCanFrame)
            {
                message.ExtendedFrameFormat = true;
            }
            message.FrameType = CanMsgFrameType.Data;
            // Dlc is cast to a byte and used as the number of bytes copied from Data, so Data must
            // hold at least that many bytes.
            message.DataLength = (byte)sampleValue.Dlc;
            for (var i = 0; i < message.DataLength; i++)
            {
                message[i] = sampleValue.Data[i];
            }

            // Once Dispose has run, the send throws ObjectDisposedException, which is swallowed,
            // so the frame is dropped without an error.
            try
            {
                _messageWriter.Lock();
                _messageWriter.SendMessage(message);
                _messageWriter.Unlock();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public bool DetectBaudRate()
        {
            lock (_lock)
            {
                try
                {
                    // Detection runs on a stopped and reset line; the finally block restarts it.
                    _canController.StopLine();
                    _canController.ResetLine();

                    // The result is used as an index into the CiA bitrate table; any value outside
                    // it counts as failure, and the stored bitrate is kept.
                    var index = _canController.DetectBaud(1000, CanBitrate.CiaBitRates);
                    if (index < 0 || index >= CanBitrate.CiaBitRates.Length)
                    {
                        return false;
                    }

                    _currentIxxatBitRate = CanBitrate.CiaBitRates[index];
                    return true;
                }
                catch (VciException)
                {
                    return false;
                }
                finally
                {
                    // Runs whatever the outcome, so the line comes back up with either the
                    // detected bitrate or the previous one.
                    StartWithCurrentBitrate();
                }
            }
        }

        public void Reset()
        {
            lock (_lock)
            {
                DeInitChannel();
                InitChannel();
            }

            // State is refreshed from the line status outside the lock, so a StateChanged handler
            // never runs while _lock is held.
            State = MapState(_canController.LineStatus);
        }

        public void Dispose()
        {
            // Dependents are released before the channel, and the bus access layer passed to the
            // constructor is released last, so this object owns it.
            _canController?.Dispose();
            _messageReader?.Dispose();
            _messageWriter?.Dispose();
            _canChannel?.Dispose();
            _busAccess?.Dispose();
        }

        public void Trigger()
        {
            // Reads until the reader queue is empty, so one call delivers every pending message.
            while (_messageReader.ReadMessage(out var message))
            {
                if (message.FrameType == CanMsgFrameType.Status)
                {
                    // Status frames carry the controller status flags in their first data byte.
                    HandleStatusFrame(message);
                }
                else
                {
                    var data = new byte[message.DataLength];
                    for (var i = 0; i < message.DataLength; i++)
                    {
                        data[i] = message[i];
                    }

                    // Computed for every non-status frame, including frame types that raise no
                    // event, so wrap detection sees each timestamp in order.
                    var timestamp = CalculateTimeStamp(message);
                    if (message.FrameType == CanMsgFrameType.Data)
                    {
                        // Echoed frames of our own transmissions carry SelfReceptionRequest; they
                        // are reported as sent.
                        if (message.SelfReceptionRequest)
                        {
                            CanFrameSent?.Invoke(this, new CanFrameSentEventArgs(
                                CanFrame.CreateTransmitDataFrame(message.Identifier, timestamp, message.DataLength,
                                    data, message.ExtendedFrameFormat)));
                        }
                        else
                        {
                            CanFrameReceived?.Invoke(this, new CanFrameReceivedEventArgs(
                                CanFrame.CreateReceiveDataFrame(message.Identifier, timestamp, message.DataLength,
                                    data, message.ExtendedFrameFormat)));
                        }
                    }
                    else if (message.FrameType == CanMsgFrameType.Error)
                    {
                        // Only the first data byte is used to classify the error.
                        CanFrameReceived?.Invoke(this, new CanFrameReceivedEventArgs(
                            CanFrame.CreateErrorFrame(timestamp, GetErrorFrameType(message[0]))));
                    }
                }
            }
        }

        private ulong CalculateTimeStamp(ICanMessage message)
        {
            // A raw value below the previous one is treated as one wrap. For example, with a
            // previous value of 4,294,967,000 and a new value of 100, 0xffffffff is added to the
            // sum; at 1 tick per microsecond the result is 4,294,967,395.
            if (message.TimeStamp < _lastReceivedTimestamp)
            {
                _timestampRolloverSum += 0xffffffff;
            }

            _lastReceivedTimestamp = message.TimeStamp;
            // The sum is scaled as a decimal and then rounded to whole microseconds with decimal's
            // default half-to-even rounding.
            return (ulong)System.Math.Round((message.TimeStamp + _timestampRolloverSum) * _microSecondsPerTick);
        }

        private void HandleStatusFrame(ICanMessage message)
        {
            var ixxatState = (CanCtrlStatus)message[0];
            State = MapState(ixxatState);
        }

        private DeviceState MapState(CanCtrlStatus status)
        {
            // Bus-off is checked first, so BusOff together with ErrLimit maps to Offline.
            if (status.HasFlag(CanCtrlStatus.BusOff))
            {
                return DeviceState.Offline;
            }

            if (status.HasFlag(CanCtrlStatus.ErrLimit) || status.HasFlag(CanCtrlStatus.BusCErr))
            {
                return DeviceState.Error;
            }

            return DeviceState.Online;
        }

        private DeviceState MapState(CanLineStatus lineStatus)
        {
            if (lineStatus.IsBusOff)
            {
                return DeviceState.Offline;
            }

            // Mirrors the status-frame mapping, but for the controller's line status, which is
            // read after restarts.
            if (lineStatus.HasErrorOverrun || lineStatus.IsBusCErr)
            {
                return DeviceState.Error;
            }

            return DeviceState.Online;
        }

        private void StartWithCurrentBitrate()
        {
            // Uses the same modes as InitChannel: standard and extended identifiers plus error
            // frames, which Trigger reports as error frames.
            _canController.InitLine(CanOperatingModes.Standard | CanOperatingModes.Extended | CanOperatingModes.ErrFrame,
                _currentIxxatBitRate);
            _canController.StartLine();
        }

        private void SetCurrentBitRate(BaudRate baudRate)
        {
            var canBitrate = Utils.ConvertToBitRate(baudRate);
            SetCurrentBitRate(canBitrate);
        }

        private void SetCurrentBitRate(CanBitrate bitRate)
        {
            lock (_lock)
            {
                // An equal bitrate returns early, without a restart and without refreshing State.
                if (_currentIxxatBitRate == bitRate)
                {
                    return;
                }

                _currentIxxatBitRate = bitRate;

                DeInitChannel();
                InitChannel();
            }

            State = MapState(_canController.LineStatus);
        }

        private void DeInitChannel()
        {
            _canController.StopLine();
            _canController.ResetLine();
        }

        /// <summary>
        /// Callers hold _lock and call DeInitChannel first, so the line is always re-initialised
        /// from a stopped, reset state.
        /// </summary>
        private void InitChannel()
        {
            _canController.InitLine(CanOperatingModes.Standard | CanOperatingModes.Extended | CanOperatingModes.ErrFrame, _currentIxxatBitRate);
            _canController.StartLine();
        }

        private static ErrorFrameType GetErrorFrameType(byte errorTypeByte)
        {
            switch ((CanMsgError)errorTypeByte)
            {
                case CanMsgError.BitError:
                    return ErrorFrameType.Bit;
                case CanMsgError.FormatError:
                    return ErrorFrameType.Form;
                case CanMsgError.StuffError:
                    return ErrorFrameType.BitStuffing;
                case CanMsgError.Acknowledge:
                    return ErrorFrameType.Acknowledgement;
                case CanMsgError.CrcError:
                    return ErrorFrameType.Crc;
                case CanMsgError.Timeout:
                // Timeout, overrun and arbitration loss map to Unknown; any code not listed maps
                // to Unspecified.
                case CanMsgError.OverrunError:
                case CanMsgError.ArbitrLost:
                    return ErrorFrameType.Unknown;
                default:
                    return ErrorFrameType.Unspecified;
            }
        }
    }
}
