/*
 * Abstract layer over InputOutputDocViewModelBase with no members of its own; its protected
 * constructor passes both dependencies unchanged to the base constructor.
 */
using System.Timers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;

public abstract class InputOutput1DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) { }
}
