/*
 * Shows the live pressure and temperature signals of the device model as two measurement value
 * components. The group sits on the alternative pane with sort index 0, and it lists actual
 * pressure, actual temperature and temperature unit as its relevant parameters. Association
 * depends only on the document type.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Signals;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.RightPane
{
  public class MeasurementGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
  {
    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
          : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Measurement";
    public override int SortingIndex => 0;
    public override bool IsOnAlternativePane => true;


    /// <summary>
    /// Matches any document deriving from Docs.DocViewModelBase; the item is ignored.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
      return doc is Docs.DocViewModelBase;
    }

    
    protected override void InitializeComponents()
    {
      AddGroupComponents();
    }

    protected void AddGroupComponents()
    {
      // Each component gets an empty double-to-string dictionary, so no value has a text entry.
      AddComponent(new MeasurementValueViewModel(
      DeviceModel,
        DeviceModel.GetSignal<PressureValueSignal>(),
        new Dictionary<double, string>()));

      AddComponent(new MeasurementValueViewModel(
        DeviceModel,
        DeviceModel.GetSignal<TemperatureValueSignal>(),
        new Dictionary<double, string>()));
    }

    /// <summary>
    /// Stores the three parameters in the inherited _parameterCollection.
    /// </summary>
    protected override void SetupRelevantParameterCollection()
    {
      List<IDeviceParameter> parameters = new List<IDeviceParameter>
                {
                    DeviceModel.GetParameter<ActualPressureParameter>(),
                    DeviceModel.GetParameter<ActualTemperatureParameter>(),
                    DeviceModel.GetParameter<TemperatureUnitParameter>(),
                };
      _parameterCollection = new ParameterCollection(parameters);
    }
  }
}
