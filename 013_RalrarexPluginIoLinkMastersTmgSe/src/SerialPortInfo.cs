/*
 * Lists USB serial ports on Windows by reading WMI's Win32_PnPEntity device entries and keeping
 * those whose Name contains both "USB" and "COM". Each match is copied once into an immutable
 * SerialPortInfo, whose constructor reads twenty WMI properties. When a value is missing or of
 * another type, the constructor substitutes an empty string, zero, false, an empty array or
 * DateTime.MinValue. A device whose construction throws is reported on the console and left out,
 * so the returned list can be shorter than the number of matching devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

public class SerialPortInfo
{
    public SerialPortInfo(ManagementObject property)
    {
        // The as-casts take WMI's unsigned types and yield null when WMI returns no value, so those
        // properties read as 0 or false instead of throwing.
        Availability = (int)(property.GetPropertyValue("Availability") as ushort? ?? 0);
        Caption = property.GetPropertyValue("Caption") as string ?? string.Empty;
        ClassGuid = property.GetPropertyValue("ClassGuid") as string ?? string.Empty;
        ConfigManagerErrorCode = (int)(property.GetPropertyValue("ConfigManagerErrorCode") as uint? ?? 0);
        ConfigManagerUserConfig = property.GetPropertyValue("ConfigManagerUserConfig") as bool? ?? false;

        CreationClassName = property.GetPropertyValue("CreationClassName") as string ?? string.Empty;
        Description = property.GetPropertyValue("Description") as string ?? string.Empty;
        DeviceId = property.GetPropertyValue("DeviceID") as string ?? string.Empty;
        // HardwareID comes back as a string array; null yields an empty array, so callers can
        // enumerate it without a null check.
        HardwareId = property.GetPropertyValue("HardwareID") as string[] ?? Array.Empty<string>();
        // Any value that is not a boxed DateTime, including null, becomes DateTime.MinValue.
        InstallDate = property.GetPropertyValue("InstallDate") as DateTime? ?? DateTime.MinValue;
        Manufacturer = property.GetPropertyValue("Manufacturer") as string ?? string.Empty;
        Name = property.GetPropertyValue("Name") as string ?? string.Empty;
        PnpClass = property.GetPropertyValue("PNPClass") as string ?? string.Empty;
        PnpDeviceId = property.GetPropertyValue("PNPDeviceID") as string ?? string.Empty;
        Present = property.GetPropertyValue("Present") as bool? ?? false;
        Service = property.GetPropertyValue("Service") as string ?? string.Empty;
        Status = property.GetPropertyValue("Status") as string ?? string.Empty;

        StatusInfo = (int)(property.GetPropertyValue("StatusInfo") as ushort? ?? 0);
        SystemCreationClassName = property.GetPropertyValue("SystemCreationClassName") as string ?? string.Empty;
        SystemName = property.GetPropertyValue("SystemName") as string ?? string.Empty;
    }


    public int Availability { get; }
    public string Caption { get; }
    public string ClassGuid { get; }
    public int ConfigManagerErrorCode { get; }
    public bool ConfigManagerUserConfig { get; }
    public string CreationClassName { get; }
    public string Description { get; }
    public string DeviceId { get; }
    public string[] HardwareId { get; }
    public DateTime InstallDate { get; }
    public string Manufacturer { get; }
    public string Name { get; }
    public string PnpClass { get; }
    public string PnpDeviceId { get; }
    public bool Present { get; }
    public string Service { get; }
    public string Status { get; }
    public int StatusInfo { get; }
    public string SystemCreationClassName { get; }
    public string SystemName { get; }

    public static IEnumerable<SerialPortInfo> GetSerialPortInfos()
    {
        var serialPortInfos = new List<SerialPortInfo>();
        // Win32_PnPEntity is Windows' device list; elsewhere no port is listed, as on Windows
        // with no such device.
        if (!OperatingSystem.IsWindows()) return serialPortInfos;
        // GetInstances returns every Plug and Play device; filtering by name happens in the loop
        // below, not in the WMI query.
        var searcher = new ManagementClass("Win32_PnPEntity");
        foreach (var property in searcher.GetInstances().OfType<ManagementObject>())
        {
            var result = property.GetPropertyValue("Name");
            // The match is case-sensitive and needs both substrings anywhere in the name: "USB
            // Serial Device (COM3)" is kept, while "Communications Port (COM1)" lacks "USB" and is
            // skipped.
            if (result != null && result.ToString().Contains("USB") && result.ToString().Contains("COM"))
            {
                // If reading a property throws, only this device is dropped instead of the whole
                // listing being aborted.
                try
                {
                    var serialPortInfo = new SerialPortInfo(property);
                    serialPortInfos.Add(serialPortInfo);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        return serialPortInfos;
    }
}
