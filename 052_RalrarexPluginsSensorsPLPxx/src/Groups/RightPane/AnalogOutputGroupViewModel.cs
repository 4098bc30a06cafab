/*
 * Builds the right-pane group that reports the analog current output of a PLPxx device. On
 * initialization it reads two parameters from the device model: analog output enabled and current
 * output simulation. It combines them into visibility conditions. It then adds three components
 * whose visibility those conditions switch: the simulation state, the live output current in
 * milliamperes and a notice that the output is disabled.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.RightPane;

public class AnalogOutputGroupViewModel : PLPxxGroupViewModelBase
{
    public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.AnalogOutput;

    public override bool IsOnAlternativePane => true;

    /// <summary>
    /// Orders this group among the pane's groups, where Measurement uses 0 and States uses 20.
    /// </summary>
    public override int SortingIndex => 10;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Attaches the group only to PLPxx device documents, and the item argument is not
        // consulted.
        return doc is DeviceDocBaseViewModel<PLPxxDeviceModelBase>;
    }

    
    protected override void InitializeDeviceGroupComponents()
    {
        var isAnalogOutputEnabledCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Parameters.IAnalogOutputEnabledParameter>(),
            Parameters.AnalogOutputEnabledParameter.States.Enabled
        );

        var currentOutputSimParam = DeviceModel.GetParameter<Parameters.ICurrentOutputSimulationParameter>();

        // Because it inverts the Off check, this is true whenever the simulation parameter is in
        // any state other than Off.
        var currentOutputSimOffCondition = new InvertedVisibilityCondition(
            new StateVisibilityCondition(currentOutputSimParam, Parameters.CurrentOutputSimulationParameter.States.Off)
        );
        
        var analogOutMeasurementCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            isAnalogOutputEnabledCondition,
            currentOutputSimOffCondition
        );

        // This is the exact complement of the combined condition, so exactly one of the current
        // signal row and the notice is visible at any time.
        var notAnalogOutputCondition = new InvertedVisibilityCondition(analogOutMeasurementCondition);

        

        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(currentOutputSimParam, false))
            .AddVisibilityCondition(currentOutputSimOffCondition);

        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<IOutputCurrentSignal>(), true)
            {
                Unit = Unit.Milliampere
            })
            .AddVisibilityCondition(analogOutMeasurementCondition);

        AddComponent(new DeviceGroupNotificationViewModel("The analog output is disabled."))
            .AddVisibilityCondition(notAnalogOutputCondition);

    }
}
