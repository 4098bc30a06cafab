using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using NModbus;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// The master's ports over Modbus TCP holding registers, two bytes a register, high byte first.
    /// </summary>
    public class ModbusApi : IModbusApi
    {
        #region Register map

        // The master's register map is not in the code: the layout below is this plugin's own
        // (README), answered by the stand-in, and not checked against a real master.

        private const byte UnitId = 1;

        /// <summary>
        /// Process data in: per port [device state, valid flag, 16 registers of data], ports one
        /// after another from register 0, so ports 1 to 4 and 5 to 8 are one read each.
        /// </summary>
        private const ushort ProcessDataInAddress = 0;
        private const ushort ProcessDataInSize = 18;

        /// <summary>
        /// Process data out: per port 16 registers (32 bytes).
        /// </summary>
        private const ushort ProcessDataOutAddress = 1000;
        private const ushort ProcessDataOutSize = 16;

        /// <summary>
        /// ISDU: per port [command, index, sub-index, length in bytes, IO-Link error, data]. Writing
        /// the command (1 read, 2 write) starts the request; the master sets it back to 0 when done.
        /// </summary>
        private const ushort IsduAddress = 2000;
        private const ushort IsduSize = 128;
        private const ushort IsduHeaderSize = 5;
        private const ushort IsduRead = 1;
        private const ushort IsduWrite = 2;

        #endregion

        /// <summary>
        /// Milliseconds an ISDU request may take.
        /// </summary>
        private const int IsduTimeout = 5000;

        private readonly IModbusMaster _master;

        public ModbusApi(IModbusMaster master)
        {
            _master = master ?? throw new ArgumentNullException(nameof(master));
        }

        public ProcessData[] ReadProcessData1To4()
        {
            return ReadProcessData(1);
        }

        public ProcessData[] ReadProcessData5To8()
        {
            return ReadProcessData(5);
        }

        public byte[] ReadProcessDataOut(int portIndex)
        {
            return ToBytes(_master.ReadHoldingRegisters(UnitId, PortAddress(ProcessDataOutAddress, ProcessDataOutSize, portIndex), ProcessDataOutSize));
        }

        public void WriteProcessDataOut(int portIndex, byte[] data)
        {
            _master.WriteMultipleRegisters(UnitId, PortAddress(ProcessDataOutAddress, ProcessDataOutSize, portIndex), ToRegisters(data));
        }

        public byte[] GetParameter(int portIndex, int index, int subIndex, int size)
        {
            var reply = ExecuteIsdu(portIndex, new[] { IsduRead, (ushort)index, (ushort)subIndex, (ushort)0, (ushort)0 });
            var data = ToBytes(_master.ReadHoldingRegisters(UnitId, (ushort)(PortAddress(IsduAddress, IsduSize, portIndex) + IsduHeaderSize),
                (ushort)((reply[3] + 1) / 2)));
            return data.Take(reply[3]).ToArray();
        }

        public void SetParameter(int portIndex, int index, int subIndex, byte[] value)
        {
            ExecuteIsdu(portIndex, new[] { IsduWrite, (ushort)index, (ushort)subIndex, (ushort)value.Length, (ushort)0 }
                .Concat(ToRegisters(value)).ToArray());
        }

        public void Dispose()
        {
            _master.Dispose();
        }

        /// <summary>
        /// Writes the request and reads the header back until the master has done it; an IO-Link
        /// error in the header throws.
        /// </summary>
        private ushort[] ExecuteIsdu(int portIndex, ushort[] request)
        {
            var address = PortAddress(IsduAddress, IsduSize, portIndex);
            _master.WriteMultipleRegisters(UnitId, address, request);
            var stopwatch = Stopwatch.StartNew();
            while (true)
            {
                var header = _master.ReadHoldingRegisters(UnitId, address, IsduHeaderSize);
                if (header[0] == 0)
                {
                    if (header[4] != 0)
                    {
                        throw CommunicationErrorHandler.CreateException(header[4]);
                    }

                    return header;
                }

                if (stopwatch.ElapsedMilliseconds > IsduTimeout)
                {
                    throw new TimeoutException($"ISDU request on port {portIndex} not done within {IsduTimeout} ms.");
                }

                Thread.Sleep(10);
            }
        }

        private ProcessData[] ReadProcessData(int firstPortIndex)
        {
            var registers = _master.ReadHoldingRegisters(UnitId, PortAddress(ProcessDataInAddress, ProcessDataInSize, firstPortIndex),
                4 * ProcessDataInSize);
            return Enumerable.Range(0, 4).Select(i => registers.Skip(i * ProcessDataInSize).Take(ProcessDataInSize).ToArray())
                .Select(port => new ProcessData
                {
                    State = (DeviceState)port[0],
                    IsPdiValid = port[1] != 0,
                    Pdi = ToBytes(port.Skip(2).ToArray())
                }).ToArray();
        }

        private static ushort PortAddress(ushort address, ushort size, int portIndex)
        {
            return (ushort)(address + (portIndex - 1) * size);
        }

        private static byte[] ToBytes(ushort[] registers)
        {
            return registers.SelectMany(r => new[] { (byte)(r >> 8), (byte)r }).ToArray();
        }

        /// <summary>
        /// An odd byte count is filled up with a zero byte.
        /// </summary>
        private static ushort[] ToRegisters(byte[] data)
        {
            return Enumerable.Range(0, (data.Length + 1) / 2)
                .Select(i => (ushort)(data[2 * i] << 8 | (2 * i + 1 < data.Length ? data[2 * i + 1] : 0))).ToArray();
        }
    }
}
