/*
 * Shows a boolean device parameter in a one-column state indicator, mapping true to state value 1
 * and false to 0. Init subscribes to value changes, registers both states and pushes the current
 * value through the base class's SetStateValue lookup. Dispose unsubscribes before base cleanup.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.OneColumnState;

/// <summary>
/// Provides view model for the indicator of a device group with one column state indicator user control that
/// switches state by boolean parameter value.
/// </summary>
public class DeviceGroupOneColumnBooleanStateIndicatorViewModel : DeviceGroupOneColumnStateIndicatorViewModel
{
    private readonly IBooleanParameter _parameter;

    /// <summary>
    /// An instance of <see cref="DeviceGroupOneColumnBooleanStateIndicatorViewModel"/>
    /// class constructor.
    /// </summary>
    public DeviceGroupOneColumnBooleanStateIndicatorViewModel(
        string stateText,
        string columnText,
        IBooleanParameter parameter,
        string columnHeader = null) : base(stateText, columnText)
    {
        _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        if (!string.IsNullOrEmpty(columnHeader))
        {
            HeaderVisibility = System.Windows.Visibility.Visible;
            StateColumnHeader = columnHeader;
        }

        // Must run after _parameter is assigned, since Init subscribes to it and reads its value.
        Init();
    }

    /// <inheritdoc />
    public override void Dispose()
    {
        if (_parameter != null)
        {
            _parameter.ValueChanged -= Parameter_ValueChanged;
            // This view model disposes the parameter it was handed, so callers must not keep using
            // it afterwards.
            _parameter.Dispose();
        }

        base.Dispose();
    }

    private void Init()
    {
        if (_parameter != null)
        {
            _parameter.ValueChanged += Parameter_ValueChanged;
        }

        // States must be registered before the first update, otherwise FindState finds nothing and
        // CurrentState stays null, leaving the color hidden.
        States.Add(new StateIndicatorState<int>(1, "Active", SignalColors.ActiveColor));
        States.Add(new StateIndicatorState<int>(0, "Inactive", SignalColors.InActiveColor));

        if (_parameter != null)
        {
            UpdateActiveState(_parameter.Value ? 1 : 0);
        }
    }

    private void UpdateActiveState(int value)
    {
        SetStateValue(value);
    }

    private void Parameter_ValueChanged(
        object sender,
        ValueChangedEventArgs<object> e)
    {
        // Reads the parameter's current Value rather than the event arguments.
        UpdateActiveState(_parameter.Value ? 1 : 0);
    }
}
