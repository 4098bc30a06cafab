using System;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// The master's ports over Modbus TCP; ports are numbered 1 to 8.
    /// </summary>
    public interface IModbusApi : IDisposable
    {
        /// <summary>
        /// Process data in with device state and valid flag of ports 1 to 4, in port order.
        /// </summary>
        ProcessData[] ReadProcessData1To4();

        /// <summary>
        /// The same for ports 5 to 8.
        /// </summary>
        ProcessData[] ReadProcessData5To8();

        byte[] ReadProcessDataOut(int portIndex);

        void WriteProcessDataOut(int portIndex, byte[] data);

        byte[] GetParameter(int portIndex, int index, int subIndex, int size);

        void SetParameter(int portIndex, int index, int subIndex, byte[] value);
    }
}
