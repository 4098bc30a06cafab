/*
 * Builds the input-settings group for the PFMH device model. It shows the calculated cell pressure
 * limits, the measurement type, and editable pressures at zero and hundred percent. The base class
 * drives the flow: it calls SetupRelevantParameterCollection to record which parameters the group
 * depends on, and InitializeComponents to build the visible rows.
 */
using Ralrarex.Common.SensorPlugin.Attributes;
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane; 

[DeviceGroupViewModel(typeof(PfmhDeviceModel))]
public class InputGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
{
    public InputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    public override string DisplayName => GroupTitles.InputSettings;

    /// <summary>
    /// A sort index of 2 places this group between the setup group (0) and the output group (3).
    /// </summary>
    public override int SortingIndex => 2;

    /// <summary>
    /// The item is ignored. The group attaches to any document deriving from Docs.DocViewModelBase.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Docs.DocViewModelBase;

    protected override void InitializeComponents() => AddGroupComponents();

    protected override void SetupRelevantParameterCollection()
    {
        // The collection is wider than the rows built below: the pressure unit, cell type and cell
        // type limits are listed but get no row of their own. The zero and hundred percent entries
        // here use the Long parameter types.
        var relevantParameters = new List<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>
        {
            DeviceModel.GetParameter<PressureUnitParameter>(),
            DeviceModel.GetParameter<CellTypeParameter>(),
            DeviceModel.GetParameter<CellTypeLimitsParameterCalculated>(),
            DeviceModel.GetParameter<MeasurementTypeParameter>(),
            DeviceModel.GetParameter<PressureAtZeroPercentLongParameter>(),
            DeviceModel.GetParameter<PressureAtHundredPercentLongParameter>(),
            DeviceModel.GetParameter<CellPressureMaxCalculatedFloatParameter>(),
            DeviceModel.GetParameter<CellPressureMinCalculatedFloatParameter>()

        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }

    private void AddGroupComponents()
    {
        // The minimum and maximum rows are read-only numeric text blocks, and the measurement type
        // is a read-only state text block.
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<CellPressureMinCalculatedFloatParameter>()));
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<CellPressureMaxCalculatedFloatParameter>()));
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<MeasurementTypeParameter>()));
        // The zero and hundred percent rows are text boxes bound to the CalculatedFloat parameter
        // types, not to the Long types listed in the relevant collection.
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PressureAtZeroPercentCalculatedFloatParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PressureAtHundredPercentCalculatedFloatParameter>()));
    }
}
