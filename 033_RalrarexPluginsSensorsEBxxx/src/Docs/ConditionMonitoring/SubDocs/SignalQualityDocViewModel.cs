/*
 * Specializes the quality document base without adding state, passing both dependencies straight
 * to it and linking itself only to CmTabbedDocViewModel items.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.ConditionMonitoring.SubDocs;

public sealed class SignalQualityDocViewModel : QualityDocViewModelBase
{
    public SignalQualityDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartFactory)
        : base(deviceModelManager, chartFactory)
    {
    }

    /// <summary>
    /// This is a pure type test, so null or any other item type returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is CmTabbedDocViewModel;
}
