/*
 * Maps CanOpen device identities, keyed by two numbers and an optional tag, to a device model type
 * and to the firmware validations that the device must pass.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.GCAxx;

public class GCAxxDeviceModelTypeProvider : CanOpenDeviceModelTypeProviderBase
{
    /// <summary>
    /// Both entries use a null tag, and the keys are the same as those in ValidationsDict, so each
    /// listed model type also has a firmware check.
    /// </summary>
    protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, Type> DeviceModelTypeDict { get; } = new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, Type>
    {
        { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1313, null), typeof(GCAxxDeviceModel1Dim0521) },
        { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1315, null), typeof(GCAxxDeviceModel1Dim0523) },
    };
    
    /// <summary>
    /// Each device model has one minimum-firmware rule: key 1313 needs at least "3.86" and key 1315
    /// needs at least "4.2".
    /// </summary>
    protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]> ValidationsDict { get; } = new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]>
    {
        { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1313, null), [new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "3.86")] },
        { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1315, null), [new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "4.2")] },
    };
}
