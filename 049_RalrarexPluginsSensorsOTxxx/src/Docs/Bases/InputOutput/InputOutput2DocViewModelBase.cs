/*
 * Abstract layer over InputOutputDocViewModelBase that forwards both constructor dependencies to
 * the base and fixes the document's display title.
 */
using System.Timers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;

public abstract class InputOutput2DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) { }

    /// <summary>
    /// Every subclass gets this title unless it overrides DisplayName again.
    /// </summary>
    public override string DisplayName => DocTitles.Output2;
}
