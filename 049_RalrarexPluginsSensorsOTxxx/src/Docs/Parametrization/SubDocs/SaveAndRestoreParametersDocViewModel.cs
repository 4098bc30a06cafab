/*
 * Save-and-restore parameters doc, placed under the Parametrization tabbed doc.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;

public sealed class
    SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<OTxxxDeviceModelBase>
{
    public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }

    /// <summary>
    /// Index 10 sorts it after the Parametrization sub-tabs here, which use 1.
    /// </summary>
    public override int SortingIndex => 10;

    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is ParametrizationTabbedDocViewModel;

    protected override void InitializeDeviceDocComponents()
    {
    }
}
