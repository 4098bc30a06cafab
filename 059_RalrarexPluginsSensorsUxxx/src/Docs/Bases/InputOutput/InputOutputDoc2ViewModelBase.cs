/*
 * An abstract document view model base that passes its device model manager and chart area factory
 * to InputOutputDocViewModelBase and replaces the inherited display name with a fixed group title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;

public abstract class InputOutputDoc2ViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutputDoc2ViewModelBase(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override string DisplayName
    {
        // The getter reads GroupTitles.Output2 on every access, so each derived document shows
        // this title unless it overrides DisplayName again.
        get => GroupTitles.Output2;
    }
}
