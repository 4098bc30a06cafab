#region Using Directives

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

#endregion

namespace Ralrarex.Plugins.Sensors.Uxxx.Bases;

/// <summary>
/// Base class for all UGxxx
/// </summary>
public abstract class UxxxDeviceModelBase : DeviceModelBase
{
    #region Fields, Constants and Enums

    /// <summary>
    /// Bounds of the switching counter setting, shared by every derived model. As public constants
    /// they are copied into assemblies that reference them, so changing them needs those assemblies
    /// rebuilt.
    /// </summary>
    public const long SscCountMinRangeValue = 1L;
    public const long SscCountMaxRangeValue = 2147483L;
    #endregion

    #region Constructors, Destructors and Finalizers

    /// <summary>
    /// Initializes a new instance of the <see cref="UxxxDeviceModelBase"/> class.
    /// </summary>
    /// <param name="variableSyncManager">The variable sync manager.</param>
    /// <param name="deviceCommandFactory">The device command factory.</param>
    /// <param name="builderContainer">The builder container.</param>
    internal UxxxDeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
        // Intentionally nothing
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UxxxDeviceModelBase"/> class.
    /// </summary>
    /// <param name="sensor">The sensor.</param>
    /// <param name="variableSyncManager">The variable sync manager.</param>
    /// <param name="deviceCommandFactory">The device command factory.</param>
    /// <param name="builderContainer">The builder container.</param>
    protected UxxxDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
        // Intentionally nothing
    }
    #endregion

    #region Constants

    /// <summary>
    /// Process-data signal id that carries the measured value. It is a mutable static field, not a
    /// constant, so any assignment changes the id for every device model of this family at runtime.
    /// </summary>
    public static string IdForPdiMeasurementSignal = "PI_ProcessDataIn_SubIndex1";

    /// <summary>
    /// Number format of the measurement signal, which the models give in whole millimetres.
    /// </summary>
    public const Ralrarex.Common.Utils.NumberFormat MeasurementSignalNumberFormat = Ralrarex.Common.Utils.NumberFormat.Integer;
    #endregion


}
