namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// Values are IO-Link SystemCommand bytes; codes 1 to 6 drive the parameter set transfer.
/// </summary>
public enum SystemCommand
{
    /// <summary>
    /// Parameter upload request (Device -> Prepare for transmission of parameter set)
    /// </summary>
    ParamUploadStart = 1,

    /// <summary>
    /// Parameter upload complete (Device -> Transmission of parameter set complete)
    /// </summary>
    ParamUploadEnd = 2,

    /// <summary>
    /// Parameter download start (Device -> Prepare for reception of Parameter set)
    /// </summary>
    ParamDownloadStart = 3,

    /// <summary>
    /// Parameter download complete (Device -> Reception of parameter set complete)
    /// </summary>
    ParamDownloadEnd = 4,

    /// <summary>
    /// Parameter download store (Device -> Parameter set + Command change to end use)
    /// </summary>
    ParamDownloadStore = 5,

    /// <summary>
    /// Parameter upload/download break (Device -> Cancel Parameter upload/download)
    /// </summary>
    ParamBreak = 6,

    /// <summary>
    /// Warm start the sensor
    /// </summary>
    DeviceReset = 0x80,

    /// <summary>
    /// Restart the application layer of the device. All application related states are set to factory settings (if defined) 
    /// </summary>
    ApplicationReset = 0x81,

    /// <summary>
    /// Re-set device parameters to factory settings.
    /// </summary>
    RestoreFactorySettings = 0x82,   
    /// <summary>
    /// The vendor's command that makes the device identify itself. No file gives its byte (vendor
    /// commands lie from 0xA0); this value, beyond any command byte, matches no command a device
    /// lists, so it is never sent.
    /// </summary>
    IdentMode = 0x100,
}
