using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;

/// <summary>
/// The validity flags of a safety device (CiA 304): whether its safety configuration and its
/// safety application parameters are valid. A model with it has the CAN safety pages.
/// </summary>
public class SafetyValidationAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<SafetyConfigurationValidParameter>();
        AttachParameter<SafetyApplicationValidParameter>();
    }
}
