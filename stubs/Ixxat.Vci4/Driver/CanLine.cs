// Stands in for the CAN line of an Ixxat VCI4 adapter (a device): its controller, the channels
// opened on it and the bus that joins the lines of all adapters (see VciServerImpl.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;

namespace Ixxat.Vci4
{
    /// <summary>
    /// Imitates the CAN lines of the adapters and the bus that joins them. A channel's SendMessage
    /// hands the frame to CanBus.Carry, which, under the bus lock, picks the other started lines at
    /// the sender's bit rate and then copies the frame into each channel attached to them. Each
    /// channel keeps a copy only while its receive FIFO, sized by Init, has room, and stamps it
    /// from its line's clock. A channel gets nothing until Init attaches it, and StartLine throws
    /// until InitLine has set a bit rate. DetectBaud waits on the bus monitor, which every start or
    /// stop of a line pulses, so a line starting elsewhere ends the wait early.
    /// </summary>
    internal sealed class CanBus
    {
        private readonly List<CanLine> _lines = new List<CanLine>();

        public void Add(CanLine line)
        {
            lock (this)
            {
                _lines.Add(line);
            }
        }

        /// <summary>
        /// Carries a frame from a started line to the others started at its bit rate.
        /// </summary>
        public bool Carry(CanLine sender, CanMessage message)
        {
            List<CanLine> receivers;
            lock (this)
            {
                if (!sender.Started)
                {
                    return false;
                }

                receivers = _lines.Where(l => l != sender && l.Started && l.Bitrate == sender.Bitrate).ToList();
            }

            if (receivers.Count == 0)
            {
                // Nobody acknowledges the frame.
                sender.Queue(CanMessage.Create(CanMsgFrameType.Error, (byte)CanMsgError.Acknowledge));
                sender.SetStatus(CanCtrlStatus.ErrLimit);
                return true;
            }

            sender.SetStatus(CanCtrlStatus.None);
            foreach (var line in receivers)
            {
                line.Queue(message.Copy(false));
            }

            if (message.SelfReceptionRequest)
            {
                sender.Queue(message.Copy(true));
            }

            return true;
        }

        /// <summary>
        /// Index of the rate of another started line, waiting up to the time-out for one to start.
        /// </summary>
        public int Detect(CanLine asking, CanBitrate[] bitrates, int timeoutMs)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (this)
            {
                while (true)
                {
                    var other = _lines.FirstOrDefault(l => l != asking && l.Started && bitrates.Contains(l.Bitrate));
                    if (other != null)
                    {
                        return Array.IndexOf(bitrates, other.Bitrate);
                    }

                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        return -1;
                    }

                    System.Threading.Monitor.Wait(this, left);
                }
            }
        }

        public void Changed()
        {
            lock (this)
            {
                System.Threading.Monitor.PulseAll(this);
            }
        }
    }

    internal sealed class CanLine
    {
        private readonly CanBus _bus;
        private readonly List<CanChannel> _channels = new List<CanChannel>();
        private CanCtrlStatus _status;

        public CanLine(CanBus bus)
        {
            _bus = bus;
            bus.Add(this);
        }

        public CanBitrate Bitrate { get; set; }

        public bool Started { get; private set; }

        public CanCtrlStatus Status => _status;

        public CanBus Bus => _bus;

        /// <summary>
        /// Runs from the line's start: the time stamps of the frames it receives count from there.
        /// </summary>
        public Stopwatch Clock { get; } = new Stopwatch();

        public void Start(bool started)
        {
            if (started && !Started)
            {
                Clock.Restart();
            }

            Started = started;
            _bus.Changed();
        }

        public void Attach(CanChannel channel, bool attach)
        {
            lock (_channels)
            {
                if (attach)
                {
                    _channels.Add(channel);
                }
                else
                {
                    _channels.Remove(channel);
                }
            }
        }

        public void Queue(CanMessage message)
        {
            lock (_channels)
            {
                foreach (var channel in _channels)
                {
                    channel.Receive(message.Copy(message.SelfReceptionRequest));
                }
            }
        }

        /// <summary>
        /// A change of the controller status goes to the channels as a status frame.
        /// </summary>
        public void SetStatus(CanCtrlStatus status)
        {
            if (_status == status)
            {
                return;
            }

            _status = status;
            Queue(CanMessage.Create(CanMsgFrameType.Status, (byte)status));
        }
    }

    internal sealed class CanControl : ICanControl
    {
        private readonly CanLine _line;

        public CanControl(CanLine line)
        {
            _line = line;
        }

        public CanLineStatus LineStatus => new CanLineStatus(_line.Status);

        /// <summary>
        /// The operating modes are ignored, so error frames reach the channels whatever modes are
        /// given, whereas the VCI4 driver delivers error frames only when
        /// CanOperatingModes.ErrFrame is set.
        /// </summary>
        public void InitLine(CanOperatingModes modes, CanBitrate bitrate)
        {
            _line.Bitrate = bitrate;
        }

        public void StartLine()
        {
            if (_line.Bitrate.Bittime == 0)
            {
                throw new VciException("The line has no bit rate.");
            }

            _line.Start(true);
        }

        public void StopLine()
        {
            _line.Start(false);
        }

        public void ResetLine()
        {
            _line.Start(false);
            _line.SetStatus(CanCtrlStatus.None);
        }

        public int DetectBaud(int timeoutMs, CanBitrate[] bitrates)
        {
            if (_line.Started)
            {
                throw new VciException("The line must be stopped to detect its bit rate.");
            }

            return _line.Bus.Detect(_line, bitrates, timeoutMs);
        }

        /// <summary>
        /// Closing the controller takes its line off the bus.
        /// </summary>
        public void Dispose()
        {
            _line.Start(false);
        }
    }

    internal sealed class CanChannel : ICanChannel, ICanMessageReader, ICanMessageWriter
    {
        private readonly CanLine _line;
        private readonly ConcurrentQueue<CanMessage> _received = new ConcurrentQueue<CanMessage>();
        private readonly object _writeLock = new object();
        private int _receiveFifoSize;
        private bool _disposed;

        public CanChannel(CanLine line)
        {
            _line = line;
        }

        /// <summary>
        /// The time stamps count tenths of a microsecond.
        /// </summary>
        public uint ClockFrequency => 10_000_000;

        public uint TimeStampCounterDivisor => 1;

        public int Threshold { get; set; }

        public void Init(int receiveFifoSize, int transmitFifoSize)
        {
            _receiveFifoSize = receiveFifoSize;
            _line.Attach(this, true);
        }

        public ICanMessageReader GetMessageReader() => this;

        public ICanMessageWriter GetMessageWriter() => this;

        public void Receive(CanMessage message)
        {
            // A full receive FIFO drops what comes.
            if (_received.Count < _receiveFifoSize)
            {
                // A 32-bit counter of clock ticks since the line started, which wraps around.
                message.TimeStamp = (uint)(long)(_line.Clock.Elapsed.TotalSeconds * ClockFrequency);
                _received.Enqueue(message);
            }
        }

        public bool ReadMessage(out ICanMessage message)
        {
            var read = _received.TryDequeue(out var received);
            message = received;
            return read;
        }

        public void Lock()
        {
            System.Threading.Monitor.Enter(_writeLock);
        }

        public void Unlock()
        {
            System.Threading.Monitor.Exit(_writeLock);
        }

        public bool SendMessage(ICanMessage message)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(CanChannel));
            }

            return _line.Bus.Carry(_line, (CanMessage)message);
        }

        public void Dispose()
        {
            _disposed = true;
            _line.Attach(this, false);
        }
    }

    internal sealed class CanMessage : ICanMessage
    {
        private readonly byte[] _data = new byte[8];

        public uint TimeStamp { get; set; }

        public uint Identifier { get; set; }

        public CanMsgFrameType FrameType { get; set; }

        public byte DataLength { get; set; }

        public bool SelfReceptionRequest { get; set; }

        public bool ExtendedFrameFormat { get; set; }

        public byte this[int index]
        {
            get => _data[index];
            set => _data[index] = value;
        }

        public static CanMessage Create(CanMsgFrameType type, byte first)
        {
            var message = new CanMessage { FrameType = type, DataLength = 1 };
            message[0] = first;
            return message;
        }

        public CanMessage Copy(bool selfReception)
        {
            var copy = new CanMessage
            {
                Identifier = Identifier, FrameType = FrameType, DataLength = DataLength,
                ExtendedFrameFormat = ExtendedFrameFormat, SelfReceptionRequest = selfReception
            };
            Array.Copy(_data, copy._data, 8);
            return copy;
        }
    }
}
