/*
 * Builds the operation-time group of a device view. It shows read-only numeric rows for time since
 * power-up, lifetime and time since last reset, each only if the device has that parameter, plus a
 * confirmed reset button when the resettable time exists. A shared unit provider sets the display
 * unit of these rows, starting at seconds. When unit selection is enabled and the device has a
 * unit parameter, radio buttons bound to that parameter are added, and the unit follows the
 * device's unit state both at setup and on each parameter change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;

using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class OperationTimeGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    private readonly IEnumerable<Type>                                      _associatedDocTypes;
    private readonly string                                                 _lifeTimeText;
    private readonly string                                                 _powerUpText;
    private readonly string                                                 _resetButtonText;
    private readonly string                                                 _resetText;
    /// <summary>
    /// When false, no unit radio buttons are added and the unit-change handler returns early, so
    /// the rows stay in seconds.
    /// </summary>
    private readonly bool                                                   _showUnitSelection;
    private readonly IWindowManager                                         _windowManager;
    /// <summary>
    /// Row view models are kept for the unit provider; each stays null if the device lacks its
    /// parameter.
    /// </summary>
    private DeviceGroupTextAndTextBlockParameterNumericViewModel? _lifeTimeTimeTextBlockVm;

    private DeviceGroupTextAndTextBlockParameterNumericViewModel? _powerUpTimeTextBlockVm;

    private DeviceGroupTextAndTextBlockParameterNumericViewModel? _resettableTimeTextBlockVm;

    /// <summary>
    /// Created during InitializeDeviceGroupComponents; the null-conditional calls in
    /// UpdateUnitOnUiControls cover any time before that.
    /// </summary>
    private UnitProvider? _unitProvider;

    public OperationTimeGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, IEnumerable<Type> associatedDocTypes, int sortingIndex = 1,
                                       string powerUpText = "Since last power up", string lifeTimeText = "Lifetime", string resetText = "Since last reset",
                                       string resetButtonText = "Reset time", bool showUnitSelection = true)
        : base(deviceModelManager)
    {
        _windowManager = windowManager;
        _associatedDocTypes = associatedDocTypes;
        _powerUpText = powerUpText;
        _lifeTimeText = lifeTimeText;
        _resetText = resetText;
        _resetButtonText = resetButtonText;
        _showUnitSelection = showUnitSelection;
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => GroupTitles.OperationTime;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only the document's runtime type matters and the item argument is ignored; an empty type
        // list never matches.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    protected override void InitializeDeviceGroupComponents()
    {
        if (DeviceModel.HasParameter<IOperationTimeUnitParameter>())
        {
            // Registers the handler so that a change of the unit parameter re-syncs the display
            // unit of the rows.
            AddToObservedParameters<IOperationTimeUnitParameter>(DeviceModel.GetParameter<IOperationTimeUnitParameter>(),
                                                                 OperationTimeUnitParameter_ValueChanged);
        }

        if (DeviceModel.HasParameter<IOperationTimePowerUpParameter>())
        {
            _powerUpTimeTextBlockVm =
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IOperationTimePowerUpParameter>(), false, _powerUpText));
        }

        if (DeviceModel.HasParameter<IOperationTimeLifeTimeParameter>())
        {
            _lifeTimeTimeTextBlockVm =
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IOperationTimeLifeTimeParameter>(), false, _lifeTimeText));
        }

        if (DeviceModel.HasParameter<IOperationTimeResettableParameter>())
        {
            _resettableTimeTextBlockVm =
                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IOperationTimeResettableParameter>(), false,
                                                                                      _resetText));

            // The reset button exists only together with the resettable row whose value it clears.
            AddComponent(new DeviceGroupButtonViewModel(_resetButtonText, ResetOperationTimeResettableData));
        }

        // Order matters here: the row fields must be set before the provider is built, and the
        // provider must exist before AddUnitSelection syncs the unit from the device.
        AddUnitProvider();
        AddUnitSelection();
    }

    private void AddUnitProvider()
    {
        _unitProvider = new UnitProvider([
            _powerUpTimeTextBlockVm!, _lifeTimeTimeTextBlockVm!, _resettableTimeTextBlockVm!
        ]);
        // Seconds is the starting unit and stays in effect unless UpdateUnitOnUiControls later
        // finds another unit in the device state.
        _unitProvider.SetUnit(Unit.Second);
    }

    private void AddUnitSelection()
    {
        if (!_showUnitSelection || !DeviceModel.HasParameter<IOperationTimeUnitParameter>())
        {
            return;
        }

        DeviceGroupSectionViewModel section = AddSection(new DeviceGroupSectionViewModel("Unit selection"));

        var unitSelectionRadioButtons =
            new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<OperationTimeUnitParameter>());

        section.AddComponent(unitSelectionRadioButtons);

        // Syncs once right away so the rows match the device's current unit instead of the seconds
        // default.
        UpdateUnitOnUiControls();
    }

    private void OperationTimeUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        if (!_showUnitSelection)
        {
            return;
        }

        UpdateUnitOnUiControls();
    }

    private void UpdateUnitOnUiControls()
    {
        var unitParam = DeviceModel.GetParameter<OperationTimeUnitParameter>();
        // With no device state read yet, no unit can be derived, so the current unit is kept.
        if (unitParam.ActualDeviceState is null)
        {
            return;
        }

        // The unit is taken from a bracketed marker in the state title, checked in the order [s],
        // [min], [h]. For example, the title "Minutes [min]" selects Minute, while a title with
        // none of the markers leaves the unit unchanged.
        if (unitParam.ActualDeviceState.Title.Contains("[s]"))
        {
            _unitProvider?.SetUnit(Unit.Second);
        }
        else if (unitParam.ActualDeviceState.Title.Contains("[min]"))
        {
            _unitProvider?.SetUnit(Unit.Minute);
        }
        else if (unitParam.ActualDeviceState.Title.Contains("[h]"))
        {
            _unitProvider?.SetUnit(Unit.Hour);
        }
    }

    private async Task ResetOperationTimeResettableData()
    {
        const string quastion = "Are you sure that you want to reset the monitored value of the operation time?";
        var          dialog   = new DialogViewModel("Attention", quastion, DialogSize.Small, DefaultButtons.YesAndNo);
        // The result is nullable; only an explicit true sends the reset, so No or a dialog closed
        // without an answer both leave the value untouched.
        bool? result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);

        if (result is true)
        {
            // Awaited so the button's task completes only after SendCommandAsync has completed.
            await DeviceModel.GetCommand<OperationTimeResetCommand>().SendCommandAsync();
        }
    }
}
