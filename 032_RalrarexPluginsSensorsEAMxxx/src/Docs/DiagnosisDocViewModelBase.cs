/*
 * Abstract base for a diagnosis document that is shown alongside device pages for EAMxxx device
 * models. When its components are initialized, it adds one predefined-errors view. That view is
 * built from the device's error-field and error-count parameters plus the error descriptions
 * registered for the concrete model type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Plugins.Sensors.EAMxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs;

public abstract class DiagnosisDocViewModelBase<T> : DeviceDocBaseViewModel<T>
    where T : class, IEAMxxxDeviceModelBase
{
    private readonly IPluginTextProvider _pluginTextProvider;

    protected DiagnosisDocViewModelBase(IDeviceModelManager deviceModelManager, IPluginTextProvider textProvider)
        : base(deviceModelManager)
    {
        _pluginTextProvider = textProvider;
    }

    public override string DisplayName => DocTitles.Diagnosis;
    /// <summary>
    /// Position of this document among the documents shown for a page.
    /// </summary>
    public override int SortingIndex => 2;

    /// <summary>
    /// Only device pages get this document; any other associable item returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

    protected override void InitializeDeviceDocComponents()
    {
        InitializeErrorHistory();
    }

    private void InitializeErrorHistory()
    {
        // Texts are looked up by the concrete model type T. When none are registered, this method
        // adds no component, so no error history is shown.
        var texts = _pluginTextProvider.TextsFor<T>();

        if (texts != null)
        {
            AddDeviceDocComponent(new PredefinedErrorsViewModel(
                DeviceModel.GetParameter<PredefinedErrorFieldParameter>(),
                DeviceModel.GetParameter<NumberOfErrorsParameter>(),
                texts.GetErrorDescriptions()));
        }
    }
}
