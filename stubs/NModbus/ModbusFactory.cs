// Stands in for the NModbus package (not served): a Modbus TCP master over a connected TcpClient,
// with only the members the Comtrol plugin calls. It speaks Modbus TCP: each request is an MBAP
// header (transaction id, protocol 0, length, unit id) and a PDU; functions 3 (read holding
// registers) and 16 (write multiple registers); an exception reply throws an IOException
// naming its code.
using System;
using System.IO;
using System.Net.Sockets;

namespace NModbus
{
    public class ModbusFactory
    {
        public IModbusMaster CreateMaster(TcpClient client)
        {
            return new ModbusTcpMaster(client);
        }
    }

    public interface IModbusMaster : IDisposable
    {
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }

    internal sealed class ModbusTcpMaster : IModbusMaster
    {
        private const byte ReadHoldingRegistersFunction = 3;
        private const byte WriteMultipleRegistersFunction = 16;

        private readonly TcpClient _client;
        private readonly object _lock = new object();
        private ushort _transactionId;

        public ModbusTcpMaster(TcpClient client)
        {
            _client = client;
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            var reply = Execute(slaveAddress, new[]
            {
                ReadHoldingRegistersFunction, High(startAddress), Low(startAddress), High(numberOfPoints), Low(numberOfPoints)
            });
            if (reply.Length < 2 || reply[1] != numberOfPoints * 2 || reply.Length != 2 + reply[1])
            {
                throw new IOException("Invalid read holding registers reply.");
            }

            var registers = new ushort[numberOfPoints];
            for (var i = 0; i < numberOfPoints; i++)
            {
                registers[i] = (ushort)(reply[2 + 2 * i] << 8 | reply[3 + 2 * i]);
            }

            return registers;
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            var request = new byte[6 + data.Length * 2];
            request[0] = WriteMultipleRegistersFunction;
            request[1] = High(startAddress);
            request[2] = Low(startAddress);
            request[3] = High((ushort)data.Length);
            request[4] = Low((ushort)data.Length);
            request[5] = (byte)(data.Length * 2);
            for (var i = 0; i < data.Length; i++)
            {
                request[6 + 2 * i] = High(data[i]);
                request[7 + 2 * i] = Low(data[i]);
            }

            Execute(slaveAddress, request);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Sends one request and returns the PDU of its reply.
        /// </summary>
        private byte[] Execute(byte unitId, byte[] pdu)
        {
            lock (_lock)
            {
                var stream = _client.GetStream();
                var id = ++_transactionId;
                var length = (ushort)(pdu.Length + 1);
                var frame = new byte[7 + pdu.Length];
                frame[0] = High(id);
                frame[1] = Low(id);
                frame[4] = High(length);
                frame[5] = Low(length);
                frame[6] = unitId;
                Array.Copy(pdu, 0, frame, 7, pdu.Length);
                stream.Write(frame, 0, frame.Length);

                var header = ReadExactly(stream, 7);
                if ((header[0] << 8 | header[1]) != id || header[2] != 0 || header[3] != 0 || header[6] != unitId)
                {
                    throw new IOException("Modbus reply does not match the request.");
                }

                var reply = ReadExactly(stream, (header[4] << 8 | header[5]) - 1);
                if ((reply[0] & 0x80) != 0)
                {
                    throw new IOException($"Modbus exception {(reply.Length > 1 ? reply[1] : 0)} to function {reply[0] & 0x7F}.");
                }

                if (reply[0] != pdu[0])
                {
                    throw new IOException($"Modbus reply of function {reply[0]} to function {pdu[0]}.");
                }

                return reply;
            }
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }

        private static byte High(ushort value) => (byte)(value >> 8);

        private static byte Low(ushort value) => (byte)value;
    }
}
