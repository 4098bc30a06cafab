/*
 * Left-pane Overall group offering two statistics actions for the condition-monitoring document.
 * It is tied only to CmDocViewModel. On initialization it adds a button bound directly to the
 * device's StoreStatisticDataCommand, and a button that runs ResetStatisticsData. That method asks
 * for confirmation through the injected window manager before sending ConditionDataResetCommand.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.ConditionMonitoring;

public class OverallGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
{
    /// <summary>
    /// Used only to show the confirmation dialog before resetting statistics.
    /// </summary>
    private readonly IWindowManager _windowManager;

    public OverallGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager) : base(deviceModelManager)
    {
        _windowManager = windowManager;
    }

    public override string DisplayName => GroupTitles.Overall;
    public override int SortingIndex => 0;

    /// <summary>
    /// The item argument is ignored; association depends solely on the doc being a CmDocViewModel.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is CmDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Storing sends the command with no confirmation, while resetting goes through the dialog
        // in ResetStatisticsData.
        AddComponent(new DeviceGroupButtonViewModel("Store statistics", DeviceModel.GetCommand<StoreStatisticDataCommand>()));
        AddComponent(new DeviceGroupButtonViewModel("Reset statistics", ResetStatisticsData));
    }

    private async Task ResetStatisticsData()
    {
        var dialog = new DialogViewModel("Attention", "Are you sure that you want to reset the statistical data?", DialogSize.Medium, DefaultButtons.YesAndNo);

        // The dialog uses this group as its context and closes itself once answered.
        bool? result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
        // Only a Yes answer gives true; false and null both skip the reset, so the statistical
        // data is kept.
        if (result is true)
        {
            // Awaited so the button's task completes only after the reset command has been sent.
            await DeviceModel.GetCommand<ConditionDataResetCommand>().SendCommandAsync();
        }
    }
}
