/*
 * Shows a long parameter's current value as one of a fixed set of indicator states. The states
 * come from the parameter's enumerated device states. The indicator is set to the state matching
 * the parameter's value at startup, on every value change, and whenever the state list changes
 * while no state is selected.
 */
using System;
using System.Collections.Specialized;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupTextAndParameterIndicatorViewModel : DeviceGroupTextAndStateIndicatorViewModel
{
    private ILongParameter _parameter;

    /// <summary>
    /// If parameter is null, a null title goes to the base constructor and Init then throws
    /// ArgumentNullException.
    /// </summary>
    public DeviceGroupTextAndParameterIndicatorViewModel(ILongParameter parameter) : base(parameter?.Title)
    {
        Init(parameter);
    }

    public DeviceGroupTextAndParameterIndicatorViewModel(string descriptionText, ILongParameter parameter) : base(
        descriptionText)
    {
        Init(parameter);
    }

    public override void Dispose()
    {
        _parameter.ValueChanged -= Parameter_ValueChanged;
        States.CollectionChanged -= States_CollectionChanged;
        base.Dispose();
    }

    private void Init(ILongParameter parameter)
    {
        // This subscribes before the states are added, so each Add below fires
        // States_CollectionChanged. That selects the current value as soon as its state exists.
        States.CollectionChanged += States_CollectionChanged;
        _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        foreach (var value in _parameter.EnumDeviceStates())
        {
            // Non-transparent states get an empty title, so the colour alone shows them.
            // Transparent states keep their title as visible text.
            States.Add(value.Color != System.Windows.Media.Colors.Transparent
                ? new StateIndicatorState<int>((int)value.Value, string.Empty, value.Color)
                : new StateIndicatorState<int>((int)value.Value, value.Title, value.Color));
        }

        // The parameter value is cast to int to match the int keys of the states.
        SetStateValue((int)_parameter.Value);

        _parameter.ValueChanged += Parameter_ValueChanged;
    }

    private void States_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (CurrentState == null)
        {
            SetStateValue((int)_parameter.Value);
        }
    }

    /// <summary>
    /// The event args are ignored; the value is read again from the parameter.
    /// </summary>
    private void Parameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        SetStateValue((int)_parameter.Value);
    }
}
