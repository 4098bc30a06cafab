using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;

/// <summary>
/// The safe speed of a safety encoder: SRDO 2, which sends it, and the signature of its application
/// parameters.
/// </summary>
public class SafetySpeedAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<Srdo2InformationDirectionParameter>();
        AttachParameter<Srdo2RefreshTimeParameter>();
        AttachParameter<Srdo2ValidationTimeParameter>();
        AttachParameter<Srdo2CobId1Parameter>();
        AttachParameter<Srdo2CobId2Parameter>();
        AttachParameter<Srdo2SignatureParameter>();
        AttachParameter<SpeedConfigurationSignatureParameter>();
    }
}
