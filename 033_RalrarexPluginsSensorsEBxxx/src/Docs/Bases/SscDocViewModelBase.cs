/*
 * Shared base for the SSC document view models. It forwards its constructor arguments to
 * ChartDocViewModelBase, makes subclasses supply a short display name, and returns a sorting index
 * of 1.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;

public abstract class SscDocViewModelBase : ChartDocViewModelBase, IHaveShortDisplayName
{
    public abstract string ShortDisplayName { get; }

    protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override int SortingIndex => 1;
}
