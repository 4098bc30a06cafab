/*
 * Builds a J1939DeviceIdentity from a device's address-claim name and two requested PGN payloads.
 * The ECU-info request and the software-info request are awaited one after the other; a failing
 * request is logged and leaves that payload null. For manufacturer code 343, the payloads are
 * split on '*' and ',' into part, serial, type, manufacturer and firmware fields. When that
 * parsing succeeds, the raw payloads are dropped. Otherwise any payload that arrived is kept as
 * UTF-8 text in the NonLorsavo fields.
 */
using System.Text;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Nito.AsyncEx;

namespace Ralrarex.Common.J1939.Device;

public class J1939DeviceIdentityCreator
{
    private const uint EcuInfoPgn = 0x00FDC5;
    private const uint SoftwareInfoPgn = 0x00FEDA;
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<J1939DeviceIdentityCreator>.Create();

    public static async Task<J1939DeviceIdentity> CreateDeviceIdentity(
        DeviceInfo deviceInfo,
        IApplicationLayer applicationLayer)
    {
        // The identity number is the fallback name; it is replaced only when the manufacturer-343
        // parse reaches its end.
        string name = deviceInfo.J1939DeviceName.IdentityNumber.ToString();

        string partNumber = string.Empty;
        string partRevision = string.Empty;
        string serialNumber = string.Empty;
        string deviceType = string.Empty;
        string manufacturer = string.Empty;

        string bootloaderFirmwareVersion = string.Empty;
        string applicationFirmwareVersion = string.Empty;
        
        string nonLorsavoEcuInfo = string.Empty;
        string nonLorsavoSoftwareInfo = string.Empty;

        byte[]? ecuData = null;
        byte[]? softwareData = null;

        try
        {
            ecuData = await applicationLayer.RequestPgn(EcuInfoPgn);
        }
        catch (Exception ex)
        {
            Logger.Debug(ex, $"Error while requesting Sensor Ecu Info for device {deviceInfo.Address}");
        }

        try
        {
            softwareData = await applicationLayer.RequestPgn(SoftwareInfoPgn);
        }
        catch (Exception ex)
        {
            Logger.Debug(ex, $"Error while requesting Software Version for device {deviceInfo.Address}");
        }

        try
        {
            // Only manufacturer code 343 gets the structured star-separated parsing. Any failure
            // inside this block leaves the fields parsed so far and keeps the raw bytes for the
            // non-Lorsavo fields below.
            if (deviceInfo.J1939DeviceName.ManufacturerCode == 343)
            {
                var ecuInfoString = Encoding.UTF8.GetString(ecuData!);

                Logger.Debug("Sensor info:" + ecuInfoString);

                var ecuArray = ecuInfoString.Split('*');
                // Note that this check throws when the info has fewer than five fields.
                if (ecuArray.Length < 5)
                {
                    throw new Exception("Unknown sensor info format");
                }

                // Example: "ABC123,02*SN42*X*TYPE*MAKER" gives part number ABC123, revision 02,
                // serial SN42, type TYPE and manufacturer MAKER, with field index 2 unused. A part
                // field without a comma makes partArray[1] throw, and the catch keeps whatever was
                // set before.
                var partArray = ecuArray[0].Split(new[] { ',' });
                partNumber = partArray[0];
                partRevision = partArray[1];
                serialNumber = ecuArray[1];
                deviceType = ecuArray[3];
                manufacturer = ecuArray[4];

                var softwareInfoString = Encoding.UTF8.GetString(softwareData!);

                Logger.Debug("Software info" + softwareInfoString);

                var softwareArray = softwareInfoString.Split('*');
                if (ecuArray.Length == 2)
                {
                    throw new Exception("Unknown sensor software info format");
                }

                // A software payload without '*' makes softwareArray[1] throw; the bootloader
                // version is then already set, and both raw payloads survive for the fallback
                // fields.
                bootloaderFirmwareVersion = softwareArray[0];
                applicationFirmwareVersion = softwareArray[1];

                // A part number of zero or one characters is replaced by the description of the
                // firmware type parsed from the application firmware version.
                if (!IsProductCodeAvailableFromPgn(partNumber))
                {
                    partNumber = GetDefaultProductCode(applicationFirmwareVersion);
                }

                name = partNumber ?? "";

                //Not needed anymore, just use decoded information
                ecuData = null;
                softwareData = null;
            }
        }
        catch (Exception ex)
        {
            Logger.Debug(ex, $"Error while parsing R600V sensor info for device {deviceInfo.Address}");
        }
        
        try
        {
            // Non-null here only for other manufacturers, or when the 343 parse failed before
            // clearing the payloads.
            if (ecuData != null)
            {
                nonLorsavoEcuInfo = Encoding.UTF8.GetString(ecuData);
            }

            if (softwareData != null)
            {
                nonLorsavoSoftwareInfo = Encoding.UTF8.GetString(softwareData);
            }    
        }
        catch (Exception ex)
        {
            Logger.Warning(ex, "Could not decode sensor information");
        }
        

        // Masks the NAME value with 0xFFFFFE7F, which clears the 0x80 and 0x100 bits, then casts
        // the result to int.
        int deviceId = (int)(deviceInfo.J1939DeviceName.Value & 0xFFFFFE7F);

        return new J1939DeviceIdentity(name, deviceInfo.J1939DeviceName)
        {
            PartNumber = partNumber,
            Manufacturer = manufacturer,
            ManufacturerCode = deviceInfo.J1939DeviceName.ManufacturerCode,
            DeviceId = deviceId,
            SerialNumber = serialNumber,
            PartRevision = partRevision,
            DeviceType = deviceType, 
            BootloaderFirmwareVersion = bootloaderFirmwareVersion,
            ApplicationFirmwareVersion = applicationFirmwareVersion,
            NonLorsavoEcuInfo = nonLorsavoEcuInfo,
            NonLorsavoSoftwareInfo = nonLorsavoSoftwareInfo

        };
    }

    /// <summary>
    /// Any code longer than one character counts as present; "" and "X" do not.
    /// </summary>
    private static bool IsProductCodeAvailableFromPgn(string productCode)
    {
        return productCode.Length > 1;
    }

    private static string GetDefaultProductCode(string applicationFirmwareVersion)
    {
        return R600VFirmwareVersion.CreateFromString(applicationFirmwareVersion).FirmwareType.GetDescription();
    }
}
