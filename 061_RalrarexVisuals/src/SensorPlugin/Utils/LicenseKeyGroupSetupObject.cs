/*
 * A property bag with no behaviour that groups four related parameter references so they travel as
 * one object; every property is settable and may stay null, since nothing checks them.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public class LicenseKeyGroupSetupObject
{
    public IStringParameter InputLimitingParameter { get; set; }
    public ISerialNumberParameter SerialNumberParam { get; set; }
    public IHaveLicensedFeature LicensedFeature { get; set; }
    public IDeviceParameter LicsenseEnableParameter { get; set; }
}
