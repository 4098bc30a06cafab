/*
 * Defines a UF300 model that adds a reflector addition to the sonic-cone set of distance, quality,
 * beam range, digital input (true), teach mode (false) and switch mode (false). No other model in
 * this folder includes the reflector addition. Both constructors forward to UF300DeviceModelBase,
 * which supplies all behaviour other than this addition list.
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

public sealed class UxxxDeviceModel3123 : UF300DeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Builds the model without a sensor; the services pass straight through to the base.
    /// </summary>
    internal UxxxDeviceModel3123(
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
    /// Builds the model for a given sensor, forwarding it with the services unchanged.
    /// </summary>
    public UxxxDeviceModel3123(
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
        // Returns a new collection of new addition objects on each call, with the reflector
        // addition placed second.
        return
        [
            new UF300DistanceAddition(),
            new UF300ReflectorAddition(),
            new UF300QualityAddition(),
            new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
            new UF300DigitalInputAddition(true),
            new UF300TeachModeAddition(false),
            new UF300Ssc4SwitchModeAddition(false)
        ];
    }

    #endregion
}
