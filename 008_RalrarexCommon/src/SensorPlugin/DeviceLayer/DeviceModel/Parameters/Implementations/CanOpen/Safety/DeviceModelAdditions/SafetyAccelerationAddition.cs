/*
 * Adds the safe-acceleration parameters to a device model. AttachParameters attaches them one type
 * at a time: first the SRDO 3 communication group, then the acceleration application group.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;

/// <summary>
/// The safe acceleration of a safety encoder: SRDO 3, which sends it, and the acceleration
/// application parameters with their signature.
/// </summary>
public class SafetyAccelerationAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        // The SRDO 3 entries follow the sub-index order of 1303h (1, 2, 3, 5, 6), then its
        // signature at 13FFh sub-index 3.
        AttachParameter<Srdo3InformationDirectionParameter>();
        AttachParameter<Srdo3RefreshTimeParameter>();
        AttachParameter<Srdo3ValidationTimeParameter>();
        AttachParameter<Srdo3CobId1Parameter>();
        AttachParameter<Srdo3CobId2Parameter>();
        AttachParameter<Srdo3SignatureParameter>();
        // The application group starts with the code sequence and preset value. Two runs of source
        // selector, integration time, multiplier and divider come next, the speed-based run first.
        AttachParameter<AccelerationCodeSequenceParameter>();
        AttachParameter<AccelerationPresetValueParameter>();
        AttachParameter<AccelerationSpeedSourceSelectorParameter>();
        AttachParameter<AccelerationSpeedIntegrationTimeParameter>();
        AttachParameter<AccelerationSpeedMultiplierValueParameter>();
        AttachParameter<AccelerationSpeedDividerValueParameter>();
        AttachParameter<AccelerationSourceSelectorParameter>();
        AttachParameter<AccelerationIntegrationTimeParameter>();
        AttachParameter<AccelerationMultiplierValueParameter>();
        AttachParameter<AccelerationDividerValueParameter>();
        // The acceleration signature comes after every application parameter it covers.
        AttachParameter<AccelerationConfigurationSignatureParameter>();
    }
}
