/*
 * A device service contract that exposes FFT data as point-array signals and lets callers start,
 * stop and check tracing.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.Signals;
using System.Collections.Generic;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels;

public interface IDeviceFftService : IDeviceService
{
    IEnumerable<ISignal<Point[]>> Signals { get; }
    void StartTrace();
    void StopTrace();
    bool TraceRunning { get; }
}
