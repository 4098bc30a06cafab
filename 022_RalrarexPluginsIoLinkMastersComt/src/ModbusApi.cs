using System;
using NModbus;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// The master's ports over Modbus TCP. The master's Modbus register map is not in the code, so
    /// every member that would need a register address throws NotSupportedException (README).
    /// </summary>
    public class ModbusApi : IModbusApi
    {
        private const string NoRegisterMap = "The Comtrol master's Modbus register map is not in the code.";

        private readonly IModbusMaster _master;

        public ModbusApi(IModbusMaster master)
        {
            _master = master ?? throw new ArgumentNullException(nameof(master));
        }

        public ProcessData[] ReadProcessData1To4()
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public ProcessData[] ReadProcessData5To8()
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public byte[] ReadProcessDataOut(int portIndex)
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public void WriteProcessDataOut(int portIndex, byte[] data)
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public byte[] GetParameter(int portIndex, int index, int subIndex, int size)
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public void SetParameter(int portIndex, int index, int subIndex, byte[] value)
        {
            throw new NotSupportedException(NoRegisterMap);
        }

        public void Dispose()
        {
            _master.Dispose();
        }
    }
}
