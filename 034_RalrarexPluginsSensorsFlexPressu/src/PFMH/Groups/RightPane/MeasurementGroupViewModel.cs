/*
 * Defines the "Measurement" group for the PFMH device model, shown on the alternative pane with
 * sorting index 0 and offered only for documents deriving from Docs.DocViewModelBase. Two
 * overrides fill it: InitializeComponents adds three numeric readouts for calculated pressure,
 * current and calculated temperature, and SetupRelevantParameterCollection gathers six
 * configuration parameters into the inherited _parameterCollection.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.RightPane;

public class MeasurementGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
{
    #region Constructors

    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    #endregion

    #region GroupViewModelBase<PfmhDeviceModel> members

    public override string DisplayName => "Measurement";

    public override int SortingIndex => 0;

    public override bool IsOnAlternativePane => true;

    public override bool IsGroupAssociatedWith(Ralrarex.Common.PluginInterfaces.AddOn.IItemModelContainer item, Ralrarex.Common.PluginInterfaces.IDocViewModel doc)
    {
        // Only the document's type decides; the item argument is not checked, so every item in a
        // DocViewModelBase document, or one of its subclasses, gets this group.
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddGroupComponents();
    }

    #endregion

    #region Protected Methods

    protected void AddGroupComponents()
    {
        // Each readout wraps a parameter looked up by its type on DeviceModel, and the components
        // are added in call order: pressure, current, temperature.
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<PressureReadOutCalculatedParameter>()));
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<CurrentReadOutParameter>()));
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<TemperatureReadOutCalculatedParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // None of these six parameters is among the three readouts this group displays.
        var parameters = new List<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>
                         {
                             DeviceModel.GetParameter<CurrentAtZeroPercentParameter>(),
                             DeviceModel.GetParameter<CurrentAtHundredPercentParameter>(),
                             DeviceModel.GetParameter<CurrentLowLimitParameter>(),
                             DeviceModel.GetParameter<CurrentUpperLimitParameter>(),
                             DeviceModel.GetParameter<DampingParameter>(),
                             DeviceModel.GetParameter<TransmitterErrorParameter>()
                         };

        // Assigning a new collection replaces whatever _parameterCollection held before.
        _parameterCollection = new ParameterCollection(parameters);
    }
    #endregion
}
