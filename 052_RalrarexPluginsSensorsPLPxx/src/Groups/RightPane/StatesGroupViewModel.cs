/*
 * Builds the right-pane states group, which shows five indicators for a PLPxx device: the Ssc1
 * state, active alarms, immersed state, current output error and configuration error. Each
 * indicator is bound to a signal fetched from the device model. Every indicator gets the same
 * two-entry mapping, where value 0 is drawn in the inactive colour and value 1 in the active
 * colour. The states carry empty labels, so colour alone conveys the value. The row text comes
 * from the signal's own title, except for the alarm row.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.RightPane;

public class StatesGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : PLPxxGroupViewModelBase(deviceModelManager)
{
    public override string DisplayName => GroupTitles.States;

    public override bool IsOnAlternativePane => true;

    public override int SortingIndex => 20;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DeviceDocBaseViewModel<PLPxxDeviceModelBase>;
    }

    /// <summary>
    /// Each signal is fetched before its row is added, and for most rows the caption is read from
    /// the signal's Title at this point.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        var ssc1StateSignal = DeviceModel.GetSignal<ISsc1StateSignal>();
        // AddComponent returns the added view model, so its state list can be filled right after
        // it joins the group.
        var ssc1SscStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(ssc1StateSignal.Title, ssc1StateSignal));
        {
            // The brace block only scopes these calls. Values 0 and 1 are the only ones given a
            // colour here.
            ssc1SscStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc1SscStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }

        var alarmStateSignal = DeviceModel.GetSignal<IAlarmStateSignal>();
        // Uses a fixed caption instead of the signal title, unlike the other four rows.
        var alarmStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarms active", alarmStateSignal));
        {
            alarmStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            alarmStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }

        var immersedStateSignal = DeviceModel.GetSignal<IImmersedStateSignal>();
        var immersedStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(immersedStateSignal.Title, immersedStateSignal));
        {
            immersedStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            immersedStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }

        var currentOutErrorStateSignal = DeviceModel.GetSignal<ICurrentOutErrorStateSignal>();
        var currentOutErrorStateViewModel =
            AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(currentOutErrorStateSignal.Title, currentOutErrorStateSignal));
        {
            currentOutErrorStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            currentOutErrorStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }

        // The configuration error row is added last, with the same 0 inactive and 1 active mapping
        // as the rows above.
        var configurationErrorStateSignal = DeviceModel.GetSignal<IConfigurationErrorStateSignal>();
        var configurationErrorStateViewModel =
            AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(configurationErrorStateSignal.Title, configurationErrorStateSignal));
        {
            configurationErrorStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            configurationErrorStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }
    }
}
