/*
 * A radio box for a state parameter whose items show either alternative labels from a dictionary
 * keyed by state flag, or the states' own titles. The base constructor fills the items with
 * titles. This constructor then rebuilds them in the chosen mode, and EnableAlternateNaming and
 * DisableAlternateNaming can switch modes later. Each rebuild is queued on the UI thread, clears
 * and refills the items, and selects the current state again. The export properties report the
 * parameter's title and the selected item's text, and allow export only while visible.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Execute = Caliburn.Micro.Execute;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupRadioBoxWithAlternateNamesViewModel : DeviceGroupRadioBoxViewModel, IHaveParameterExportInfo
{
    private readonly Dictionary<Enum, string> _alternateNames;
    /// <summary>
    /// Its own reference to the parameter, because the base class keeps its field private.
    /// </summary>
    private readonly IParameterWithDeviceStates _parameterWithStates;

    public DeviceGroupRadioBoxWithAlternateNamesViewModel(
        IParameterWithDeviceStates parameter,
        Dictionary<Enum, string> alternateNames,
        bool alternateNamesEnabled = false) : base(parameter)
    {
        _parameterWithStates = parameter ?? throw new ArgumentNullException(nameof(parameter));
        // Every state flag must be a key in this dictionary; a missing flag makes the indexer in
        // EnableAlternateNaming throw KeyNotFoundException inside the queued delegate.
        _alternateNames = alternateNames;
        if (alternateNamesEnabled)
            EnableAlternateNaming();
        else
            DisableAlternateNaming();
        // Runs right away, while the queued rebuild may still be pending.
        UpdateDisplayedValues();
        // The base constructor already subscribed this handler, so it is removed first to keep
        // a single subscription.
        RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;
        RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
    }

    public bool CanBeExported => IsVisible;
    public string ExportableDisplayName => Parameter.Title;
    public string ExportableDisplayValue => RadioBoxVm.SelectedItem.Text;

    public void EnableAlternateNaming()
    {
        // The returned task is not awaited, so this method does not wait for the items to be
        // rebuilt.
        Execute.OnUIThreadAsync(() =>
                                {
                                    RadioBoxVm.Items.Clear();
                                    foreach (var deviceState in _parameterWithStates.EnumDeviceStates())
                                    {
                                        var stateFlag = deviceState.Flag;
                                        RadioBoxVm.Items.Add(
                                            new RadioBoxItem(_alternateNames[stateFlag], stateFlag));
                                    }
                                    // Clear removed the selected item, so the parameter's current
                                    // state is selected again among the new items.
                                    UpdateDisplayedValues();

                                    return System.Threading.Tasks.Task.CompletedTask;
                                });
    }

    public void DisableAlternateNaming()
    {
        Execute.OnUIThreadAsync(() =>
                                {
                                    RadioBoxVm.Items.Clear();
                                    foreach (var deviceState in _parameterWithStates.EnumDeviceStates())
                                        RadioBoxVm.Items.Add(new RadioBoxItem(deviceState.Title, deviceState.Flag));
                                    UpdateDisplayedValues();

                                    return System.Threading.Tasks.Task.CompletedTask;
                                });
    }
}
