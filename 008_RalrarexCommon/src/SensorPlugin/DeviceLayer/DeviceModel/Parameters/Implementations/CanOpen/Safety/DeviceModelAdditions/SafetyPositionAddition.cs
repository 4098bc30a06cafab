/*
 * Attaches the parameters for a safety encoder's safe position to a device model: first the
 * communication settings of SRDO 1, which carries it, then the position application parameters
 * with their configuration signature.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;

/// <summary>
/// The safe position of a safety encoder: SRDO 1, which sends it, and the position application
/// parameters with their signature.
/// </summary>
public class SafetyPositionAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<Srdo1InformationDirectionParameter>();
        AttachParameter<Srdo1RefreshTimeParameter>();
        AttachParameter<Srdo1ValidationTimeParameter>();
        AttachParameter<Srdo1CobId1Parameter>();
        AttachParameter<Srdo1CobId2Parameter>();
        AttachParameter<Srdo1SignatureParameter>();
        // From here on, the parameters belong to the position application rather than to SRDO 1.
        // SafetySpeedAddition follows the same pattern for SRDO 2.
        AttachParameter<PositionCodeSequenceParameter>();
        AttachParameter<PositionPresetValueParameter>();
        AttachParameter<PositionConfigurationSignatureParameter>();
    }
}
