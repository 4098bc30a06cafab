/*
 * An abstract document view model base that adds no members of its own; its protected constructor
 * passes the device model manager and chart area factory unchanged to InputOutputDocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;

public abstract class InputOutputDoc1ViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutputDoc1ViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }
}
