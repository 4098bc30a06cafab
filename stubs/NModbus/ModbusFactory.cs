// Stands in for the NModbus package (not served): a Modbus TCP master over a connected TcpClient,
// with only the members the Comtrol plugin calls (it creates the master and disposes it; the
// master's register map is not in the code, so no register is read or written).
using System;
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
    }

    internal sealed class ModbusTcpMaster : IModbusMaster
    {
        private readonly TcpClient _client;

        public ModbusTcpMaster(TcpClient client)
        {
            _client = client;
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
