/*
 * Save-and-restore parameters document attached only under the parametrization tab. It sets its
 * title, and its InitializeDeviceDocComponents adds no components.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;

public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<SelrivanDeviceModelBase>
{
    public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }

    /// <summary>
    /// Sort position 4 under the parametrization tab, after the switching-signal-channel tab (1)
    /// and the input/output tab (2).
    /// </summary>
    public override int SortingIndex => 4;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }

    protected override void InitializeDeviceDocComponents()
    {
    }
}
