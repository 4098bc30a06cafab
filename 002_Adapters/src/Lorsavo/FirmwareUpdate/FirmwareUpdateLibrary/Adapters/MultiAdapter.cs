using System;
using System.Linq;
using System.Threading;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Utils.SerialPort;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;
using Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters;

/// <summary>
/// Adapter class for a multi adapter (v1 and v2)
/// </summary>
public class MultiAdapter : IPowerCycle
{
    /// <summary>
    /// Created on the first Setup call and reused after that. PowerCycle uses it directly, so Setup
    /// must run first.
    /// </summary>
    private IMultiAdapterClient _multiAdapterClient;
    private readonly string _configurationPort;
    private readonly string _communicationPort;
    /// <summary>
    /// The communication port is opened separately from the configuration client, in GetSerialPort,
    /// with the port's default settings.
    /// </summary>
    private ISerialPort _communicationSerialPort;

    /// <summary>
    /// Constructor
    /// </summary>
    public MultiAdapter(string configurationPort, string communicationPort)
    {
        _configurationPort = configurationPort;
        _communicationPort = communicationPort;
    }

    /// <summary>
    /// Prepares the adapter for the firmware update with current physical layer configuration.
    /// </summary>
    /// <param name="physicalLayer">The currently configured physical layer</param>
    /// <exception cref="ArgumentException">If an unknown physical layer was used.</exception>
    public void Setup(PhysicalLayer physicalLayer)
    {
        if (physicalLayer == PhysicalLayer.NotSpecified)
        {
            throw new ArgumentException("Physical layer must be specified");
        }

        if (physicalLayer == PhysicalLayer.Uart)
        {
            throw new ArgumentException(
                "For UART pass-through mode, the multi adapter is not supported. Either configure the native hardware to use the 115200 link to the Sensor or use RS485");
        }


        // Lazy initialization
        if (_multiAdapterClient == null)
        {
            _multiAdapterClient = MultiAdapterClient.Create(_configurationPort);
        }


        // First disable the power & communication to reset the interface
        _multiAdapterClient.DisablePowerSupply();
        // Power and communication stay off while the link is reconfigured below.
        _multiAdapterClient.DisableCommunication();

        // Next do the configuration
        _multiAdapterClient.ConfigureSerialPort(UartBaudrate.Baudrate_115200, UartParity.None, UartStopbits.One);

        // PowerOnly gets only the serial settings and power. Of the other layers, only Rs485Multi
        // selects a communication mode here.
        if (physicalLayer != PhysicalLayer.PowerOnly)
        {
            if (physicalLayer == PhysicalLayer.Uart)
            {
                _multiAdapterClient.SetCommunicationMode(CommunicationMode.SWIO);
                _multiAdapterClient.ConfigureSingleWire(SingleWireOutputPin.NotInverted, SingleWirePullResistor.None, true);
            }
            else if (physicalLayer == PhysicalLayer.Rs485Multi)
            {
                _multiAdapterClient.SetCommunicationMode(CommunicationMode.RS485);
                _multiAdapterClient.ConfigureRS485(true, true);
            }
        }

        // The supply level is set for every layer, before power is switched back on.
        _multiAdapterClient.SetPowerSupplyLevel(SupplyLevel.L3V35);


        // Enable power & communication again
        _multiAdapterClient.EnablePowerSupply();
        _multiAdapterClient.EnableCommunication();
    }

    public void Close()
    {
        _communicationSerialPort?.Dispose();
        _communicationSerialPort = null;
    }

    public ISerialPort GetSerialPort()
    {
        if (_communicationSerialPort == null)
        {
            _communicationSerialPort = new SerialPort(_communicationPort);
            _communicationSerialPort.Open();
        }

        return _communicationSerialPort;
    }

    public void Dispose()
    {
        // The communication port is released before the configuration client.
        Close();
        _multiAdapterClient?.Dispose();
        _multiAdapterClient = null;
    }

    /// <summary>
    /// Cycles the power for the given duration.
    /// </summary>
    /// <param name="durationMs">duration in ms to turn off the power</param>
    public void PowerCycle(int durationMs)
    {
        // Requires the client that Setup creates. The supply is off for durationMs.
        _multiAdapterClient.DisablePowerSupply();
        Thread.Sleep(durationMs);
        _multiAdapterClient.EnablePowerSupply();
    }

    /// <summary>
    /// The ports of one physical adapter share a CompositeId. The configuration port is another
    /// port in the same group as the given port.
    /// </summary>
    public static string FindMultiAdapterConfigPort(string serialPort)
    {
        // A multi adapter has 2 serial ports, one for communication and the other one for configuration.

        // As a first step, the easiest solution is to find the connected multi adapter by searching for vendor ID and product ID
        foreach (var group in new SerialPortHelper().GetCompositePorts()
                     .Where(a => a.VendorId.Equals("2FD0") && a.ProductId.StartsWith("E9"))
                     .GroupBy(a => a.CompositeId))
        {
            if (group.Any(a => a.Name.Equals(serialPort)))
            {
                // With more than two ports in a group, the first other port is picked. If the
                // group has no other port, First throws InvalidOperationException.
                return group.First(a => a.Name.Equals(serialPort) == false).Name;
            }
        }

        // Reached when the given port belongs to no matching adapter.
        throw new ArgumentException();

    }
}
