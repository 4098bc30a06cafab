/*
 * Left-pane group for working-distance monitoring, tied to the working-distance
 * condition-monitoring document. Model 40001 always gets an empty group. For any other model, the
 * enable combo box, the min and max text boxes and the history-reset button are each added only
 * when the model has that parameter or command, in that order. As a result, a model lacking all
 * four also ends up with an empty group.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.ConditionMonitoring;

using Docs.ConditionMonitoring.SubDocs;

public class WorkingDistanceMonitoringGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    public WorkingDistanceMonitoringGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        // The help tip is assigned in the constructor, so even an empty group, such as the one for
        // 40001, still carries it.
        helpTipServiceAllocator.Assign(this, HelpIds.CmWorkingDistance);
    }

    public override int SortingIndex => 1;

    public override string DisplayName => GroupTitles.WorkingDistanceMonitoring;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is WorkingDistanceCmDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Returns before any HasParameter check, so 40001 shows nothing here even if it defines
        // these parameters.
        if (DeviceModel is EBxxxDeviceModel40001)
            return;

        if (DeviceModel.HasParameter<WorkingDistanceMonitoringEnableParameter>())
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<WorkingDistanceMonitoringEnableParameter>()));

        if (DeviceModel.HasParameter<MinWorkingDistanceMonitoringParameter>())
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinWorkingDistanceMonitoringParameter>()));

        if (DeviceModel.HasParameter<MaxWorkingDistanceMonitoringParameter>())
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MaxWorkingDistanceMonitoringParameter>()));

        // Commands are checked with HasCommand and shown as a button, mirroring the parameter
        // guards above.
        if (DeviceModel.HasCommand<WorkingDistanceHistoryResetCommand>())
            AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<WorkingDistanceHistoryResetCommand>()));
    }
}
