/*
 * Abstract device-model base that hands its dependencies to DeviceModelBase, leaves per-model
 * measurement constants to subclasses, and turns raw byte buffers into percentages.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Autofac;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

public abstract class CleverLevelDeviceModelBase : DeviceModelBase
{
    #region Fields & Properties

    /// <summary>
    /// Placeholder text for a measured value that is not available.
    /// </summary>
    public const string MeasuredValueNotAvailable = "N/A";

    public abstract int MeasurementXMax { get; }

    public abstract double WindowTriggerFactor { get; }

    public abstract double ThreePointGraphFactor { get; }

    #endregion

    #region Constructor

    protected CleverLevelDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {

    }

    #endregion

    #region Public & Internal Methods

    /// <summary>
    /// Scales each byte linearly from 0–255 to 0–100 in float before widening to double, so 0 gives
    /// 0, 128 gives about 50.2 and 255 gives 100. The sequence is lazy, and an empty buffer yields
    /// no values.
    /// </summary>
    public IEnumerable<double> BytesToPointYValuesConversionFunc(byte[] bufferedBytes)
        => bufferedBytes.Select(byteValue => (double)(byteValue / 255.0f * 100));

    #endregion
}
