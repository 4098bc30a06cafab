/*
 * Maps device-parameter view models to automation IDs tagged DEVICEPARAMETER, using the runtime
 * class name of each view model's Parameter object as the ID. Nine view model types are checked in
 * order, and the first match wins. Anything else yields a not-implemented ID naming its type.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class DeviceParameterAutomationIdConverter : AutomationIdConverter<DeviceParameterAutomationIdConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            // A null Parameter passes a null id, which produces
            // QA_DEVICEPARAMETER_null_or_empty_value_passed rather than throwing.
            if (value is ComboBoxParameterViewModel i2cBaudrate)
            {
                return BuildAutomationId(i2cBaudrate.Parameter?.GetType().Name);
            }
            if (value is RadioButtonsParameterViewModel i2cMode)
            {
                return BuildAutomationId(i2cMode.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextBoxViewModel memoryAddress)
            {
                return BuildAutomationId(memoryAddress.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndTextBlockParameterNumericViewModel powerConsumption)
            {
                return BuildAutomationId(powerConsumption.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndTextBlockParameterStateViewModel vdd)
            {
                return BuildAutomationId(vdd.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndToggleSwitchViewModel ignoreAck)
            {
                return BuildAutomationId(ignoreAck.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndComboBoxViewModel baudrate)
            {
                return BuildAutomationId(baudrate.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndHexTextBoxViewModel deviceId)
            {
                return BuildAutomationId(deviceId.Parameter?.GetType().Name);
            }
            if (value is DeviceGroupTextAndTextBlockSignalViewModel hardwareVersion)
            {
                return BuildAutomationId(hardwareVersion.Parameter?.GetType().Name);
            }

            // Example: a plain string bound here yields
            // QA_DEVICEPARAMETER_not_implemented_for_String, and a null value yields the
            // not_implemented_and_null_passed variant.
            return BuildNotImplementedId(value);
        }

        public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Throws on every call, so bindings using this converter must be one-way.
            throw new NotImplementedException();
        }
    }
}
