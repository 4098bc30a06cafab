/*
 * Defines a UF300 model whose additions are the same as the 3105 model's minus the analog output.
 * That leaves distance, quality, sonic-cone beam range, digital input (true), teach mode (false)
 * and switch mode (false). The constructors only forward their arguments, so construction and
 * everything besides the addition set are handled by UF300DeviceModelBase.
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

public sealed class UxxxDeviceModel3107 : UF300DeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Overload without a sensor; all three services go straight to the base constructor.
    /// </summary>
    internal UxxxDeviceModel3107(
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
    /// Overload with a sensor; the sensor and services are passed through unchanged.
    /// </summary>
    public UxxxDeviceModel3107(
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
        // New addition objects are created on every call, and they are listed in the order written
        // here.
        return
        [
            new UF300DistanceAddition(),
            new UF300QualityAddition(),
            new UF300BeamRangeAddition(BeamRangeAdditionType.SonicCone),
            new UF300DigitalInputAddition(true),
            new UF300TeachModeAddition(false),
            new UF300Ssc4SwitchModeAddition(false)
        ];
    }

    #endregion
}
