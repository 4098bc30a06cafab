/*
 * Defines a UF300 model with the same seven additions as 3113 and 3115. These are distance, a
 * second digital output, quality, sonic-cone beam range, digital input (true), teach mode (false)
 * and switch mode (false). The constructors only forward to UF300DeviceModelBase, so changing this
 * list is the only way this model departs from the base behaviour.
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

public sealed class UxxxDeviceModel3117 : UF300DeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Creates the model without a sensor and hands the services to the base.
    /// </summary>
    internal UxxxDeviceModel3117(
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
    /// Creates the model for a given sensor; the base receives all four arguments as passed.
    /// </summary>
    public UxxxDeviceModel3117(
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
        // Every call builds a new collection of new additions, so no instance is shared between
        // models.
        return
        [
            new UF300DistanceAddition(),
            new UF300DigitalOutput2Addition(),
            new UF300QualityAddition(),
            new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
            new UF300DigitalInputAddition(true),
            new UF300TeachModeAddition(false),
            new UF300Ssc4SwitchModeAddition(false)
        ];
    }

    #endregion
}
