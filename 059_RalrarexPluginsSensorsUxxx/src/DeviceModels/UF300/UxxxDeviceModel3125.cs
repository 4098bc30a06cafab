/*
 * Defines a UF300 model whose additions differ from most of its siblings. It has no quality
 * addition, and its beam range uses AmplificationReceiver instead of SonicCone. It adds two-point
 * teach and teach offset, and it reverses the flags: digital input (false), teach mode (true) and
 * switch mode (true). It shares this set with 3127. The constructors only forward their arguments
 * to UF300DeviceModelBase.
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

public sealed class UxxxDeviceModel3125 : UF300DeviceModelBase
{
    #region Constructors

    /// <summary>
    /// Constructor without a sensor; the three services reach the base as given.
    /// </summary>
    internal UxxxDeviceModel3125(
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
    /// Constructor with a sensor; nothing here inspects or changes the arguments.
    /// </summary>
    public UxxxDeviceModel3125(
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
        // New addition instances are created on each call, so changes to one model's additions do
        // not carry over to another model.
        return
        [
            new UF300DistanceAddition(),
            new UF300DigitalOutput2Addition(),
            new UF300BeamRangeAddition(BeamRangeAdditionType.AmplificationReceiver),
            new UF300TwoPointTeachAddition(),
            new UF300TeachOffsetAddition(),
            new UF300DigitalInputAddition(false),
            new UF300TeachModeAddition(true),
            new UF300Ssc4SwitchModeAddition(true),
        ];
    }

    #endregion
}
