/*
 * Defines one device model of the UF300 family by choosing which additions it exposes. All other
 * behaviour comes from UF300DeviceModelBase. Both constructors pass their services on unchanged.
 * CreateModelAdditions is the one place where this model differs from the others: it adds an
 * analog output in Current units to the distance, quality, sonic-cone beam range, digital input,
 * teach mode and switch mode additions.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions;
using ISensor = Ralrarex.Common.Devices.ISensor;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300;

public sealed class UxxxDeviceModel3105 : UF300DeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Builds the model without a sensor and passes the three services to the base as given.
    /// </summary>
    internal UxxxDeviceModel3105(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
    {
    }

    /// <summary>
    /// Binds the model to a given sensor, which goes to the base together with the other services.
    /// </summary>
    public UxxxDeviceModel3105(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
    {
    }

    #endregion
    #region Overrides of DeviceModelBase

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Each call builds a new collection of new addition objects, so no addition instance is
        // shared between calls or between model instances.
        return
        [
            new UF300DistanceAddition(),
            new UF300AnalogOutputAddition(UF300AnalogOutputAddition.OutputUnit.Current),
            new UF300QualityAddition(),
            new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
            new UF300DigitalInputAddition(true),
            new UF300TeachModeAddition(false),
            new UF300Ssc4SwitchModeAddition(false)
        ];
    }

    #endregion
}
