/*
 * Derives a long "Enable warnings" parameter, with states Disabled (0) and Enabled (1), from four
 * display limit parameters. Every calculation returns the wrapped parameter's current Value
 * unchanged. The one side effect happens once, after all four limits are in sync with the device:
 * it writes 1 or 0 into VirtualWarningsEnableParameter, depending on whether the warning limits
 * differ from the error limits. A private flag stops that write from running again.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
public interface IWarningsEnableParameter : ILongParameter
{
}

public class CalculatedWarningsEnableParameter : CalculatedLongParameterDecoratorBase, IWarningsEnableParameter, IParameterWithDeviceStates
    {
        /// <summary>
        /// Once set, the seeding step is skipped for the life of this object, so later limit edits
        /// no longer change the virtual parameter from here.
        /// </summary>
        private bool _initialized;
        public CalculatedWarningsEnableParameter(CalculatedLongParameter parameter) : base(parameter)
        {
            // Hooks this class's calculation into the wrapped parameter; the collection argument
            // it receives is ignored.
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        }
        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var virtualWarningsEnableParameter = GetSourceParameter<VirtualWarningsEnableParameter>();
            var displayErrorHighLimit = GetSourceParameter<DisplayErrorHighLimitParameter>();
            var displayErrorLowLimit = GetSourceParameter<DisplayErrorLowLimitParameter>();
            var displayWarningHighLimit = GetSourceParameter<DisplayWarningHighLimitParameter>();
            var displayWarningLowLimit = GetSourceParameter<DisplayWarningLowLimitParameter>();

            if (_initialized)
            {
                return Value;
            }

            // Each limit must be in SyncWithDevice before seeding. Otherwise the method returns
            // without setting the flag, so a later calculation tries again rather than comparing
            // limits not yet read from the device.
            if (displayErrorHighLimit.VariableState != Common.Devices.Variables.VariableState.SyncWithDevice)
            {
                return Value;
            }

            if (displayErrorLowLimit.VariableState != Common.Devices.Variables.VariableState.SyncWithDevice)
            {
                return Value;
            }

            if (displayWarningHighLimit.VariableState != Common.Devices.Variables.VariableState.SyncWithDevice)
            {
                return Value;
            }

            if (displayWarningLowLimit.VariableState != Common.Devices.Variables.VariableState.SyncWithDevice)
            {
                return Value;
            }

            // The flag is set before the write, so any calculation that writing the virtual
            // parameter triggers returns at the first check.
            _initialized = true;
            if (WarningIndicationsEnabled())
            {
                virtualWarningsEnableParameter.Value = 1;
            }
            else
            {
                virtualWarningsEnableParameter.Value = 0;
            }

            return Value;
        }

        private bool WarningIndicationsEnabled()
        {
            var displayErrorHighLimit = GetSourceParameter<DisplayErrorHighLimitParameter>();
            var displayErrorLowLimit = GetSourceParameter<DisplayErrorLowLimitParameter>();
            var displayWarningHighLimit = GetSourceParameter<DisplayWarningHighLimitParameter>();
            var displayWarningLowLimit = GetSourceParameter<DisplayWarningLowLimitParameter>();

            // This returns false only when both pairs match. For example, error high 80 equals
            // warning high 80 and error low 10 equals warning low 10. If warning high is 70
            // instead, one pair differs and the result is true.
            if (((displayErrorHighLimit.Value == displayWarningHighLimit.Value)
                 && (displayErrorLowLimit.Value == displayWarningLowLimit.Value)))
            {
                return false;
            }

            return true;
        }

        public static IDeviceParameterBuilder GetBuilder()
    {
      return new CalculatedLongParameterBuilder<CalculatedWarningsEnableParameter>()
        .WithTitle("Enable warnings")
        .WithStates<States>();
    }

        /// <summary>
        /// Each value carries a DeviceLogical attribute with the same number, so state names map
        /// directly onto the stored long.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Disabled
            /// </summary>
            [DeviceLogical(0)]
            Disabled = 0,

            /// <summary>
            /// Enabled
            /// </summary>
            [DeviceLogical(1)]
            Enabled = 1,
        }
  }
}
