/*
 * Builds the output settings group. It shows the calculated low and high pressure range values as
 * read-only numeric rows and the calculated low and high signal output values as text boxes. The
 * constructor also registers the group with the help-tip allocator under the output signal help
 * id. The parameters that are displayed are the calculated ones. SetupRelevantParameterCollection
 * instead lists the range, zero offset, output coefficient and pressure unit parameters, so the
 * displayed set and the collected set are not the same.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.Help;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Groups.LeftPane;

public class OutputSignalAdjustmentGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbsnDeviceModel>
{
    public override string DisplayName => GroupTitles.OutputSettings;

    public OutputSignalAdjustmentGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) :
        base(deviceModelManager)
    {
        // Registration happens once per instance during construction, and the allocator itself is
        // not kept.
        helpTipServiceAllocator.Assign(this, HelpIds.OutputSignal);
    }

    public override int SortingIndex => 1;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<CalculatedLowPressureRangeParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<CalculatedHighPressureRangeParameter>()));

        // The signal outputs use text-box rows, while the two range rows above use text blocks.
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CalculatedLowSignalOutputParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CalculatedHighSignalOutputParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The pressure unit parameter belongs in this list because the offset and coefficient
        // parameters take their unit from PressureUnitParameter through
        // WithUnitProvidingParameter.
        List<IDeviceParameter> parameters = new()
        {
            DeviceModel.GetParameter<LowPressureRangeParameter>(),
            DeviceModel.GetParameter<HighPressureRangeParameter>(),
            DeviceModel.GetParameter<ZDecaOffsetParameter>(),
            DeviceModel.GetParameter<SignalOutputCoefficientParameter>(),
            DeviceModel.GetParameter<PressureUnitParameter>(),
        };

        _parameterCollection = new ParameterCollection(parameters);
    }
}
