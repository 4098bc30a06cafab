/*
 * Gives a model nine application profile commands, each built with its own V_SystemCommand value
 * between 160 and 170.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The application profiles of the models that measure against an object.
/// </summary>
public class RegularApplicationProfilesAddition : DeviceModelAdditionBase
{
    public override void AttachCommands()
    {
        AttachCommand<StandardASPCommand>();
        // Values 160, 162 and 164 to 170 are used here; 161 and 163 belong to the reflector set,
        // which also attaches Standard.
        AttachCommand<LookThroughASPCommand>();
        AttachCommand<FillLevelFluidSlowASPCommand>();
        AttachCommand<FillLevelFluidFastASPCommand>();
        AttachCommand<FillLevelSolidASPCommand>();
        AttachCommand<FastDetectionASPCommand>();
        AttachCommand<TrackingSlowASPCommand>();
        AttachCommand<TrackingStandardASPCommand>();
        AttachCommand<TrackingFastASPCommand>();
    }
}
