/*
 * Adapter contract: Setup takes a PhysicalLayer, GetSerialPort returns an ISerialPort, and Close
 * and Dispose end its use.
 */
using System;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface IAdapter : IDisposable
    {
        void Setup(PhysicalLayer physicalLayer);
        void Close();
        ISerialPort GetSerialPort();
    }
}
