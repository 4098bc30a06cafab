/*
 * Extends GIMxxxDeviceModelBase for the 2Dim variants with a -90 to 90 slope range and lateral
 * slope registrations. AttachSignals and AttachParameters each call the base version first and
 * then add lateral entries through fluent builder calls. ResolutionParameter is the hub: it
 * supplies number format and factor to both lateral signals and to every lateral preset and offset
 * parameter, and it lists those six preset and offset parameters as its dependents. The 16 and 32
 * variants of each lateral parameter name each other as dependents in both directions.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

public abstract class GIMxxxDeviceModel2DimBase : GIMxxxDeviceModelBase
{
    /// <summary>
    /// Only forwards its arguments to the base constructor.
    /// </summary>
    protected GIMxxxDeviceModel2DimBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// The range is symmetric about zero: -90 to 90 spans 180 degrees, half of the 0 to 360 span in
    /// the 1Dim base.
    /// </summary>
    public override int SlopeMinDegreeRange => -90;

    public override int SlopeMaxDegreeRange => 90;

    protected override void AttachSignals()
    {
        // Calling the base first keeps whatever signals it attaches, so this override only adds to
        // them.
        base.AttachSignals();

        // Both lateral signals take their number format and factor from ResolutionParameter, the
        // same source used by the lateral preset and offset parameters below.
        AttachSignal<SlopeLateral16Signal>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        AttachSignal<SlopeLateral32Signal>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();

        // The six dependents are exactly the preset and offset parameters that also take format
        // and factor from ResolutionParameter. The operating parameters are not among them.
        AttachParameter<ResolutionParameter>()
            .WithDependentParameter<SlopeLateral16PresetParameter>()
            .WithDependentParameter<SlopeLateral32PresetParameter>()
            .WithDependentParameter<SlopeLateral16OffsetParameter>()
            .WithDependentParameter<SlopeLateral32OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLateral16OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLateral32OffsetParameter>();

        // Each operating parameter names its twin as a dependent, which makes the link two-way.
        AttachParameter<SlopeLateral16OperatingParameterParameter>()
            .WithDependentParameter<SlopeLateral32OperatingParameterParameter>();

        AttachParameter<SlopeLateral32OperatingParameterParameter>()
            .WithDependentParameter<SlopeLateral16OperatingParameterParameter>();

        // Each preset lists its twin and both plain offsets as dependents, whereas each offset
        // registration below lists only its own twin.
        AttachParameter<SlopeLateral16PresetParameter>()
            .WithDependentParameter<SlopeLateral32PresetParameter>()
            .WithDependentParameter<SlopeLateral16OffsetParameter>()
            .WithDependentParameter<SlopeLateral32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        AttachParameter<SlopeLateral32PresetParameter>()
            .WithDependentParameter<SlopeLateral16PresetParameter>()
            .WithDependentParameter<SlopeLateral16OffsetParameter>()
            .WithDependentParameter<SlopeLateral32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        AttachParameter<SlopeLateral16OffsetParameter>()
            .WithDependentParameter<SlopeLateral32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        AttachParameter<SlopeLateral32OffsetParameter>()
            .WithDependentParameter<SlopeLateral16OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        // The differential offsets form a separate pair. They are linked to each other but not to
        // the plain lateral offsets or presets.
        AttachParameter<DifferentialSlopeLateral16OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLateral32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        AttachParameter<DifferentialSlopeLateral32OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLateral16OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();
    }

}
