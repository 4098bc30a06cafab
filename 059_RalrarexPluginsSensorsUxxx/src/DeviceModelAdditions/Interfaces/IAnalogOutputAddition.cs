using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces
{
    /// <summary>
    /// An analog output of a Uxxx model, with the distance range and scaling its chart takes.
    /// </summary>
    public interface IAnalogOutputAddition : IDeviceModelAddition
    {
        double? DistanceMinRange { get; }
        double? DistanceMaxRange { get; }
        double DistanceScalingFactor { get; }
        string AnalogOutputType { get; }
        Ralrarex.Common.Utils.Unit AnalogOutputUnit { get; }
    }
}
