/*
 * Shows the error history read from the predefined error field parameter as a list of entry view
 * models, with flags for an empty history and for entries that need the device manual.
 * StartRefreshTrigger fills the list once and then rebuilds it on each value change of the
 * parameter until StopRefreshTrigger or Dispose unsubscribes. ResetErrorHistory writes zero to the
 * number-of-errors parameter and rebuilds the list at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

public class PredefinedErrorsViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable,
                                         IHaveStartAndStoppableRefreshTrigger
{
    private readonly IEnumerable<ErrorDescription> _errorDescriptions;
    private readonly NumberOfErrorsParameter _numberOfErrorsParameter;
    private readonly PredefinedErrorFieldParameter _parameter;

    private bool _showDeviceManualHint;
    private bool _showNoErrorsText;

    public PredefinedErrorsViewModel(PredefinedErrorFieldParameter parameter, NumberOfErrorsParameter numberOfErrorsParameter,
                                     IEnumerable<ErrorDescription> errorDescriptions)
    {
        _parameter = parameter;
        _numberOfErrorsParameter = numberOfErrorsParameter;
        _errorDescriptions = errorDescriptions;
    }

    /// <summary>
    /// Kept as one instance and refilled in place, so bindings see Clear and AddRange notifications
    /// rather than a new collection.
    /// </summary>
    public BindableCollection<ErrorEntryViewModel> Errors { get; private set; } = new();

    public bool ShowNoErrorsText
    {
        get => _showNoErrorsText;
        set => Set(ref _showNoErrorsText, value);
    }

    public string NoErrorsText => "No errors in error history";

    public bool ShowDeviceManualHint
    {
        get => _showDeviceManualHint;
        private set => Set(ref _showDeviceManualHint, value);
    }

    public void Dispose()
    {
        Errors.Clear();
        Errors = null;

        _parameter.ValueChanged -= DetailedDeviceStateParameter_ValueChanged;
    }

    public void StartRefreshTrigger()
    {
        // Fills the list before subscribing, so it is current even if no change event ever
        // arrives.
        UpdateDisplayedValues();

        _parameter.ValueChanged += DetailedDeviceStateParameter_ValueChanged;
    }

    public void StopRefreshTrigger()
    {
        _parameter.ValueChanged -= DetailedDeviceStateParameter_ValueChanged;
    }

    public void ResetErrorHistory()
    {
        _numberOfErrorsParameter.Value = 0;
        // Rebuilds immediately after the write instead of waiting for a value change event from
        // the field parameter.
        UpdateDisplayedValues();
    }

    private void UpdateDisplayedValues()
    {
        var readErrors = _parameter.GetErrorHistory().ToList();
        // Computed from the freshly read list before the bound collection is cleared and refilled.
        ShowNoErrorsText = !readErrors.Any();
        Errors.Clear();
        Errors.AddRange(readErrors.Select(x => new ErrorEntryViewModel(x, _errorDescriptions)));
        // True when at least one entry has no specific error code.
        ShowDeviceManualHint = Errors.Any(x => x.ShowDeviceManualHint);
    }

    private void DetailedDeviceStateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateDisplayedValues();
    }
}
