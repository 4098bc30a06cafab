/*
 * Left-pane group that shows PBMX product data as label and text-block rows for any doc that is a
 * DocViewModelBase. SetupRelevantParameterCollection fills _parameterCollection with nineteen
 * product parameters. AddGroupComponents, run from InitializeComponents, adds fifteen display rows
 * from a separate hand-written list. The two lists differ in members, so adding a row does not add
 * its parameter to the collection, and adding a parameter to the collection does not add a row.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane;

public class ProductDataGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
{
    public ProductDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Product Data";

    /// <summary>
    /// Sorts after the Unit Setup group, whose index is 0.
    /// </summary>
    public override int SortingIndex => 2;

    /// <summary>
    /// Matches a PBMX DocViewModelBase or any subclass of it; the item argument is not consulted,
    /// and a null doc gives false.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel? doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddGroupComponents();
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Serial number, firmware and hardware versions, factory identity, tag, plain sensor type,
        // pressure range and kind of pressure are listed here but get no row below.
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<SerialNumberParameter>(),
            DeviceModel.GetParameter<FirmwareVersionParameter>(),
            DeviceModel.GetParameter<HardwareVersionParameter>(),
            DeviceModel.GetParameter<FactoryIdentityParameter>(),
            DeviceModel.GetParameter<TagParameter>(),
            DeviceModel.GetParameter<SensorTypeParameter>(),
            DeviceModel.GetParameter<OutputSignalParameter>(),
            DeviceModel.GetParameter<PressureRangeParameter>(),
            DeviceModel.GetParameter<KindOfPressureParameter>(),
            DeviceModel.GetParameter<PressureRangeParameterCalculated>(),
            DeviceModel.GetParameter<SealTypeParameter>(),
            DeviceModel.GetParameter<HousingMaterialParameter>(),
            DeviceModel.GetParameter<ElectricalConnectorParameter>(),
            DeviceModel.GetParameter<OilFillingParameter>(),
            DeviceModel.GetParameter<ApprovalsParameter>(),
            DeviceModel.GetParameter<DisplayTypeParameter>(),
            DeviceModel.GetParameter<AtexParameter>(),
            DeviceModel.GetParameter<ProductionDateParameter>(),
            DeviceModel.GetParameter<CalibrationDateParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }

    /// <summary>
    /// Rows are added in this order. The String view model is used for calculated sensor type,
    /// calculated pressure range and the two dates; every other row uses the State view model.
    /// </summary>
    private void AddGroupComponents()
    {
        // Shows SensorTypeCalculatedParameter, whereas the collection above holds the plain
        // SensorTypeParameter.
        AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
            DeviceModel.GetParameter<SensorTypeCalculatedParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<OutputSignalParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
            DeviceModel.GetParameter<PressureRangeParameterCalculated>()));
        
        // The accuracy row and both pressure connection rows use parameters that the collection
        // above does not list.
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<AccuracyParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<PressureConnectionParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<PressureConnectionMaterialParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<SealTypeParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<HousingMaterialParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<ElectricalConnectorParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<OilFillingParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<ApprovalsParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<DisplayTypeParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<AtexParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
            DeviceModel.GetParameter<ProductionDateParameter>()));
        
        AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
            DeviceModel.GetParameter<CalibrationDateParameter>()));
    }
}
