/*
 * Defines a device model that keeps the parameters of its base model and adds an output-type
 * parameter for switching-current saturation.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

namespace Ralrarex.Plugins.Sensors.OMxx;

public sealed class OMxxAmpereOutputDeviceModel : OMxxDeviceModelBase
{
    #region Constructors

    /// <summary>
    /// The internal overload forwards the shared services to the base without a sensor, while the
    /// public overload below also passes one.
    /// </summary>
    internal OMxxAmpereOutputDeviceModel(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    public OMxxAmpereOutputDeviceModel(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    #endregion

    #region Methods

    #region Parameter Builder Methods

    protected override void AttachParameters()
    {
        // The base parameters are attached first, so the output-type parameter is added after them
        // rather than in their place.
        base.AttachParameters();

        // A raw value of 0 maps to saturated switching current and 1 to not saturated; no state is
        // mapped here for any other value.
        this
            .AttachParameter<OutputTypeParameter>()
            .WithState(0L, OutputTypeParameter.States.SwitchingCurrentSaturated)
            .WithState(1L, OutputTypeParameter.States.SwitchingCurrentNotSaturated);
    }

    #endregion

    #endregion
}
