/*
 * Builds the adapter for a serial port name. FindAdapterType looks up the port's USB details and
 * classifies it, and the private BuildAdapter then creates the matching adapter.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Lorsavo.Common.Utils.SerialPort;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters;

/// <summary>
/// Helper class to create an adapter based on the humon readable name
/// </summary>
public class AdapterHelpers
{
    /// <summary>
    /// Creates an adapter based on a given serial port.
    /// </summary>
    /// <returns>An adapter that is used for the firmware update.</returns>
    public static IAdapter BuildAdapter(string serialPort)
    {
        var type = FindAdapterType(serialPort);
        return BuildAdapter(serialPort, type);
    }

    private static IAdapter BuildAdapter(string serialPort, AdapterType type)
    {
        // The null arm is not reached through the public overload, since FindAdapterType only
        // returns the four types handled here.
        return type switch
        {
            AdapterType.GenericSerialPort => new CommonSerialAdapter(serialPort),
            AdapterType.EdskBlueBox => new EdskBlueBox(serialPort),
            AdapterType.MultiAdapter => new MultiAdapter(
                    MultiAdapter.FindMultiAdapterConfigPort(serialPort),
                    serialPort
                ),
            AdapterType.UsbCdcDevice => new UsbCdcAdapter(serialPort),
            _ => null
        };
    }


    private static AdapterType FindAdapterType(string serialPort)
    {
        // Matching is an exact, case-sensitive name comparison, and the first matching port wins.
        var serialPortInfo = new SerialPortHelper().GetPorts().FirstOrDefault(a => a.Name.Equals(serialPort));

        if (serialPortInfo == null)
        {
            throw new ArgumentException("The requested serial port could not be found");
        }

        // The checks run in order, so a port with this vendor ID is a MultiAdapter even if its
        // product ID also starts with "6001".
        if (serialPortInfo.VendorId == "2FD0")
        {
            return AdapterType.MultiAdapter;
        }

        if (serialPortInfo.ProductId.StartsWith("6001"))
        {
            return AdapterType.EdskBlueBox;
        }

        if (serialPortInfo.BusDescription.Equals("Realtek USB UART") ||
            serialPortInfo.BusDescription.Equals("UCSI-CMNT"))
        {
            return AdapterType.GenericSerialPort;
        }

        // Any port that matches none of the checks above falls back to a USB CDC adapter.
        return AdapterType.UsbCdcDevice;
    }
}
