/*
 * Wraps a value box view model chosen from the parameter's kind and forwards text, enablement,
 * unit and refresh requests to it. Numeric parameters get a hex, mapping or plain numeric box, and
 * string parameters get a string box. Input events from the box set _handlingInput, and once input
 * has been handled they trigger UpdateVariableState.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using IDisposable = System.IDisposable;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

#region Usings

#endregion

public class DeviceGroupTextBoxViewModel : DeviceGroupComponentBase
{
    public DeviceGroupTextBoxViewModel(INumericParameter parameter) : base(parameter)
    {
        InitializeVariables(parameter);
    }

    public DeviceGroupTextBoxViewModel(IStringParameter parameter) : base(parameter)
    {
        InitializeVariables(parameter);
    }

    public IValueBoxViewModel ValueBoxVm { get; private set; }

    public string DisplayText
    {
        // Returns null when no box exists. Setting the text puts it in the box and then confirms
        // it as user input.
        get => ValueBoxVm?.GetText();
        set
        {
            if (ValueBoxVm == null)
            {
                return;
            }

            ValueBoxVm.SetText(value, false);
            ValueBoxVm.InputConfirmed();
        }
    }

    public override bool IsReadOnly
    {
        get => base.IsReadOnly;
        set
        {
            base.IsReadOnly = value;

            if (ValueBoxVm != null)
            {
                // Keeps the box editable only while the component is not read-only.
                // RestrictDeviceAccess below applies the same rule after the base has updated its
                // state.
                ValueBoxVm.IsEnabled = !IsReadOnly;
            }
        }
    }

    public Unit Unit
    {
        // There is no null check here: every constructor creates a box before this property can be
        // reached.
        get => ValueBoxVm.Unit;
        set => ValueBoxVm.Unit = value;
    }

    public override void Dispose()
    {
        (ValueBoxVm as IDisposable)?.Dispose();
        ValueBoxVm?.Do(x => x.InputHandled -= ValueBoxVm_InputHandled);
        ValueBoxVm?.Do(x => x.InputHandlingStarted -= ValueBoxVm_InputHandlingStarted);
        base.Dispose();
    }

    public override void RestrictDeviceAccess(bool isRestricted)
    {
        base.RestrictDeviceAccess(isRestricted);

        if (ValueBoxVm != null)
        {
            ValueBoxVm.IsEnabled = !IsReadOnly;
        }
    }

    public override void UpdateDisplayedValues()
    {
        ValueBoxVm?.UpdateDisplayedValue();
    }

    private void InitializeVariables(INumericParameter parameter)
    {
        // Hexadecimal format takes precedence over a display mapping, so a hex parameter that also
        // has a mapping function still gets a hex box.
        if (parameter.NumberFormat == NumberFormat.HexaDecimal)
        {
            ValueBoxVm = new HexBoxViewModel(parameter);
        }
        else if (parameter is IHaveDisplayMappingFunction)
        {
            ValueBoxVm = new NumericMappingBoxViewModel(parameter);
        }
        else
        {
            ValueBoxVm = new NumericBoxViewModel(parameter);
        }

        ValueBoxVm.InputHandlingStarted += ValueBoxVm_InputHandlingStarted;
        ValueBoxVm.InputHandled += ValueBoxVm_InputHandled;
        UpdateDisplayedValues();
    }

    private void InitializeVariables(IStringParameter parameter)
    {
        ValueBoxVm = new StringBoxViewModel(parameter);
        // Only InputHandled is subscribed for strings, so a string box never sets _handlingInput
        // to true.
        ValueBoxVm.InputHandled += ValueBoxVm_InputHandled;
        UpdateDisplayedValues();
    }

    private void ValueBoxVm_InputHandlingStarted(object sender, System.EventArgs e)
    {
        _handlingInput = true;
    }

    private void ValueBoxVm_InputHandled(object sender, System.EventArgs e)
    {
        _handlingInput = false;
        UpdateVariableState();
    }
}
