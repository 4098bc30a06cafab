/*
 * Shows a long device parameter as a coloured state indicator. The constructor turns each device
 * state of the parameter into an indicator state keyed by its value cast to int, and shows the
 * current value. It then listens on the device model: each PropertyChanged whose name equals the
 * given parameter name re-reads the parameter and selects the matching state. Dispose detaches
 * that listener.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.Windows;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class ParameterIndicatorViewModel : StateIndicatorViewModel
{
    private readonly DeviceModelBase _deviceModel;
    private readonly LongParameter _parameter;
    private readonly string _parameterName;

    public ParameterIndicatorViewModel(string indicatorText, string parameterName, LongParameter assignedParameter, 
        DeviceModelBase deviceModel)
        : base(indicatorText)
    {
        _parameterName = parameterName;
        _parameter = assignedParameter;
        _deviceModel = deviceModel;
        
        // With a null parameter, States stays empty and CurrentState stays null, so the indicator
        // shows only its text.
        if (_parameter != null)
        {
            foreach (var deviceState in _parameter.EnumDeviceStates())
            {
                States.Add(new StateIndicatorState<int>((int)deviceState.Value, deviceState.Title, deviceState.Color));
            }
            
            SetStateValue((int)_parameter.Value);
        }

        if (_deviceModel != null)
        {
            _deviceModel.PropertyChanged += DeviceModelOnPropertyChanged;
        }
    }

    public override void Dispose()
    {
        if (_deviceModel != null)
        {
            _deviceModel.PropertyChanged -= DeviceModelOnPropertyChanged;
        }
            
        base.Dispose();
    }

    private void DeviceModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Other property names are ignored, and the value is read from the parameter itself rather
        // than from the event arguments.
        if (e.PropertyName == _parameterName && _parameter != null)
        {
            SetStateValue((int)_parameter.Value);
        }
    }
}
