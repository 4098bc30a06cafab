/*
 * Writes an RTD or thermocouple configuration file to a ConfigBus sensor and then checks it. The
 * file is size-checked, sent in 50-byte chunks with a write command, and its first 31 bytes are
 * read back and compared. AssignDevice must run first, because every download and read goes
 * through the stored sensor's application layer. The download methods return an empty string on
 * success and an error message otherwise, and exceptions from file reading or device calls are not
 * caught here.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;

public class FlexTopSensorTypeConfigurationService : IDeviceService
{
    /// <summary>
    /// In these custom command ids, each read id is one above its matching write id.
    /// </summary>
    private const byte DefaultApplicationLayerId = 16;
    private const byte WriteRtdConfigurationCommandId = 66;
    private const byte ReadRtdConfigurationCommandId = 67;
    private const byte WriteTcConfigurationCommandId = 68;
    private const byte ReadTcConfigurationCommandId = 69;

    private ConfigBusSensor _configBusSensor;

    public bool IsDeviceAssigned { get; set; }
    public string Title { get; set; }
    public string TitleToolTip { get; set; }

    public void AssignDevice(Common.Devices.ISensor sensor)
    {
        // Only a ConfigBusSensor can be assigned; any other sensor throws and leaves the earlier
        // assignment unchanged.
        if (sensor is ConfigBusSensor { } configBusSensor)
        {
            _configBusSensor = configBusSensor;
            IsDeviceAssigned = true;
        }
        else
        {
            throw new ArgumentException("Sensor must be of type ConfigBusSensor");
        }
    }

    public void UnAssignDevice()
    {
    }

    public void Dispose()
    {
    }

    public async Task<string> DownloadRtdConfiguration(string filePath)
    {
        var data = await File.ReadAllBytesAsync(filePath);
        var fileName = new FileInfo(filePath).Name;

        // The size check runs before anything is sent, so an oversized file writes nothing to the
        // device.
        if (!DataValid(data, SensorConfigType.Rtd))
            return $"Error importing configuration from {fileName}. Data not valid.";

        await DownloadConfiguration(data, WriteRtdConfigurationCommandId);

        // Only the first 31 bytes are compared, so a match says nothing about the rest of the
        // file.
        return ValidateDownload(data, SensorConfigType.Rtd)
            ? string.Empty
            : $"Error importing configuration from {fileName}. Read data from device does not match file data.";
    }

    public async Task<string> DownloadTcConfiguration(string filePath)
    {
        var data = await File.ReadAllBytesAsync(filePath);
        var fileName = new FileInfo(filePath).Name;

        if (!DataValid(data, SensorConfigType.Tc))
            return $"Error importing configuration from {fileName}. Data not valid.";

        await DownloadConfiguration(data, WriteTcConfigurationCommandId);

        return ValidateDownload(data, SensorConfigType.Tc)
            ? string.Empty
            : $"Error importing configuration from {fileName}. Read data from device does not match file data.";
    }

    public async Task DownloadConfiguration(byte[] configData, byte commandId)
    {
        const int chunkSize = 50;

        // The directed rounding acts as a ceiling: a 512-byte file gives 512 / 50 = 10.24, so 11
        // commands, and the last one carries 12 bytes.
        var commandsToSend = Math.Round((double) configData.Length / chunkSize, MidpointRounding.ToPositiveInfinity);

        var applicationLayer = _configBusSensor.ApplicationLayer;
        for (var i = 0; i < commandsToSend; i++)
        {
            var offset = chunkSize * i;
            var chunk = configData.Skip(offset).Take(chunkSize).ToArray();
            var dataLength = chunk.Length;

            // Offset need to be conpensated by the amount of bytes we already send
            var data = BitConverter.GetBytes(offset).Take(2)
                .Concat(BitConverter.GetBytes(dataLength).Take(1)).Concat(chunk);

            applicationLayer.SendCustomCommand(DefaultApplicationLayerId, commandId, data.ToArray());
            // There is a 250 ms pause after every chunk, so 11 chunks take about 2.75 seconds.
            await Task.Delay(250);
        }
    }

    public byte[] GetRtdValidationValue()
    {
        // The read request uses the same frame layout, with offset 0 and length 31 (0x1F), which
        // matches the 31 bytes compared in ValidateDownload.
        return _configBusSensor.ApplicationLayer.SendCustomCommand(DefaultApplicationLayerId, ReadRtdConfigurationCommandId, 0x00, 0x00, 0x1F);
    }

    public byte[] GetTcValidationValue()
    {
        return _configBusSensor.ApplicationLayer.SendCustomCommand(DefaultApplicationLayerId, ReadTcConfigurationCommandId, 0x00, 0x00, 0x1F);
    }

    private bool ValidateDownload(byte[] data, SensorConfigType type)
    {
        return type == SensorConfigType.Rtd
            ? GetRtdValidationValue().SequenceEqual(data.Take(31))
            : GetTcValidationValue().SequenceEqual(data.Take(31));
    }

    public static IDeviceServiceBuilder GetBuilder() =>
        new DeviceServiceBuilder<FlexTopSensorTypeConfigurationService>
        {
            Title = "FlexTop Configuration"
        };

    /// <summary>
    /// Only the length is checked: up to 512 bytes for RTD and up to 1024 for any other type, so an
    /// empty file passes and sends no chunks.
    /// </summary>
    private static bool DataValid(byte[] data, SensorConfigType type) => type switch
    {
        // Config is 512 bytes long.
        SensorConfigType.Rtd => data.Length <= 512,
        // Config is 1024 bytes long.
        _ => data.Length <= 1024
    };
}
