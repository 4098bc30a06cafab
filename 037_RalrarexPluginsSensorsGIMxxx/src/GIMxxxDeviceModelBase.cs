/*
 * Abstract device model for an inclinometer sensor family: it registers with DeviceModelBase the
 * NMT and emergency services, the longitudinal slope signals in 16-bit and 32-bit forms, a
 * temperature signal, and a set of CANopen parameters linked by dependency declarations. Each
 * 16-bit parameter and its 32-bit counterpart list each other as dependents. ResolutionParameter
 * provides the number format and factor for every slope signal and for the preset and offset
 * values. Derived classes supply the orientation settings and the degree range. The 16/32-bit
 * selection is stored here and announced through an event.
 */
namespace Ralrarex.Plugins.Sensors.GIMxxx;

using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Implementations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public abstract class GIMxxxDeviceModelBase : DeviceModelBase, IDeviceSupport16Or32BitParameter
{
    /// <summary>
    /// Starts at the enum's default value until the setter assigns another one.
    /// </summary>
    private Parameter16Or32BitSelection _parameter16Or32BitSelection;

    protected GIMxxxDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public abstract IOrientationSettings OrientationSettings { get; }

    /// <summary>
    /// Raised only when the selection really changes; assigning the current value again raises
    /// nothing.
    /// </summary>
    public event EventHandler Parameter16Or32BitSelectionChanged;

    /// <summary>
    /// Fixed to degrees for every derived model, which matches the degree-based min and max range
    /// properties below.
    /// </summary>
    public Unit SlopeUnit => Unit.Degree;

    public abstract int SlopeMinDegreeRange { get; }

    public abstract int SlopeMaxDegreeRange { get; }

    public Parameter16Or32BitSelection Parameter16Or32BitSelection
    {
        get => this._parameter16Or32BitSelection;
        set
        {
            // Skipping equal values keeps subscribers to one notification per real change.
            if (this._parameter16Or32BitSelection == value)
            {
                return;
            }

            this._parameter16Or32BitSelection = value;
            // Raised after the field is updated, so handlers that read the property see the new
            // value; with no subscribers the null-conditional call does nothing.
            this.Parameter16Or32BitSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override void Dispose()
    {
        // The null-conditional call copes with a derived class returning null, and the orientation
        // settings are disposed before the base model is disposed.
        this.OrientationSettings?.Dispose();
        base.Dispose();
    }

    protected override void AttachServices()
    {
        base.AttachService<DeviceNmtService>();
        base.AttachService<DeviceEmcyService>();
    }

    protected override void AttachSignals()
    {
        // Both widths of the slope signal are attached, and each takes its format and scaling
        // factor from ResolutionParameter, so a resolution change applies to both.
        base.AttachSignal<SlopeLongitudinal16Signal>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();
        base.AttachSignal<SlopeLongitudinal32Signal>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();
        base.AttachSignal<DeviceTemperatureSignal>();
    }

    protected override void AttachParameters()
    {
        base.AttachParameter<PredefinedErrorFieldParameter>();
        base.AttachParameter<NumberOfErrorsParameter>();
        base.AttachParameter<ErrorRegisterParameter>();

        // Every preset and offset parameter is listed as a dependent of resolution because their
        // displayed values are scaled by it.
        base.AttachParameter<ResolutionParameter>()
            .WithDependentParameter<SlopeLongitudinal16PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal32PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLongitudinal32OffsetParameter>();

        // The operating parameters list each other as dependents. The preset, offset and
        // differential offset pairs below follow the same mutual pattern, so a change on either
        // width reaches the other.
        base.AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
            .WithDependentParameter<SlopeLongitudinal32OperatingParameterParameter>();

        base.AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
            .WithDependentParameter<SlopeLongitudinal16OperatingParameterParameter>();

        // Presets also list both offset parameters as dependents, but the offset parameters list
        // only their counterpart and not the presets, so this link runs one way.
        base.AttachParameter<SlopeLongitudinal16PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal32PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        base.AttachParameter<SlopeLongitudinal32PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal16PresetParameter>()
            .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        // Offsets use the same format and factor source as the presets, so both show values at the
        // current resolution.
        base.AttachParameter<SlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        base.AttachParameter<SlopeLongitudinal32OffsetParameter>()
            .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        base.AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();

        base.AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
            .WithDependentParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
            .WithNumberFormatProvidingParameter<ResolutionParameter>()
            .WithFactorProvidingParameter<ResolutionParameter>();
    }
}
