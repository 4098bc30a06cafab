using System;
using System.IO;
using System.Threading;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters;

/// <summary>
/// This adapter is an asura ( or asura3) and supports the following features
/// - A built-in adapter for the firmware update
/// - A USB hub to allow to connect the firmware update tool and development tool (either eclipse for a35L or Assist for AMS)
/// - A power switch to manually can stop the communication
/// </summary>
public class UsbCdcAdapter : IAdapter
{
    private readonly string _communicationPort;
    private ISerialPort _communicationSerialPort;

    public UsbCdcAdapter(string communicationPort)
    {
        _communicationPort = communicationPort;
    }

    public void Dispose()
    {
        _communicationSerialPort?.Dispose();
        _communicationSerialPort = null;
    }

    public void Close()
    {
        _communicationSerialPort?.Dispose();
        _communicationSerialPort = null;
    }

    /// <summary>
    /// Nothing on the hardware is configured. Setup only checks that the layer is Rs485Single or
    /// NotSpecified.
    /// </summary>
    public void Setup(PhysicalLayer physicalLayer)
    {
        if (physicalLayer is PhysicalLayer.Rs485Single or PhysicalLayer.NotSpecified)
            return;

        throw new ArgumentException(
            "Only specific RS485 configurations or NotSpecified is supported with the USB CDC (ASURA v2) adapter");
    }

    /// <summary>
    /// Opens the port on the first call. Later calls return the same instance.
    /// </summary>
    public ISerialPort GetSerialPort()
    {
        var tryAgain = false;
        if (_communicationSerialPort == null)
        {
            _communicationSerialPort = new SerialPort(_communicationPort);
            try
            {
                _communicationSerialPort.Open();
            }
            catch (IOException e)
            {
                // In case of an odd error, the port needs to be opened a second time to make sure
                // this can be removed once all ASURA 2 are setup with the latest firmware
                if (e.HResult == -2146233300)
                {
                    tryAgain = true;
                }
                else
                {
                    throw;
                }
            }

            if (tryAgain)
            {
                Thread.Sleep(50);
                _communicationSerialPort.Open();
            }

            // Every fresh open waits 200 ms before the port is returned.
            Thread.Sleep(200);
        }

        return _communicationSerialPort;
    }

}
