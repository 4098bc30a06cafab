/*
 * Builds the diagnosis document for GCAxx devices, shown on device pages, holding one
 * predefined-errors component. Error descriptions are read from the plugin texts in the
 * constructor and handed to that component when the base class asks for the document's components.
 * The component pairs them with the device's predefined error field and error-count parameters.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Plugins.Sensors.GCAxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs
{
  public class DiagnosisDocViewModel : DeviceDocBaseViewModel<GCAxxDeviceModelBase>
  {
    private IEnumerable<ErrorDescription> _errorDescriptions;

    public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager, IPluginTextProvider textProvider)
      : base(deviceModelManager)
    {
      // Runs after the base constructor. If no texts exist for GCAxxDeviceModelBase,
      // _errorDescriptions stays null, and null is what reaches PredefinedErrorsViewModel.
      SetErrorDescriptions(textProvider);
    }

    public override string DisplayName
    {
      get
      {
        return DocTitles.Diagnosis;
      }
    }

    public override int SortingIndex
    {
      get
      {
        return 2;
      }
    }

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
      return item is DevicePage;
    }

    protected override void InitializeDeviceDocComponents()
    {
      AddDeviceDocComponent(new PredefinedErrorsViewModel(
        DeviceModel.GetParameter<PredefinedErrorFieldParameter>(),
        DeviceModel.GetParameter<NumberOfErrorsParameter>(),
        _errorDescriptions));
    }

    private void SetErrorDescriptions(IPluginTextProvider textProvider)
    {
      IPluginTexts textsForGCAxx = textProvider.TextsFor<GCAxxDeviceModelBase>();
      if (textsForGCAxx != null)
      {
        _errorDescriptions = textsForGCAxx.GetErrorDescriptions();
      }
    }
  }
}
