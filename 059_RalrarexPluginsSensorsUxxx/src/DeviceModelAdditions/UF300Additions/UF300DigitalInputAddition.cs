using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The digital input of the UF300 models: gate or registration tag input, and, where the model
    /// has them, tag hopping and temperature/strain input (the input modes the digital input
    /// group gives its help tips for).
    /// </summary>
    public class UF300DigitalInputAddition : DeviceModelAdditionBase
    {
        private readonly bool _withTagHoppingAndTemperatureStrainInput;

        public UF300DigitalInputAddition(bool withTagHoppingAndTemperatureStrainInput = true)
        {
            _withTagHoppingAndTemperatureStrainInput = withTagHoppingAndTemperatureStrainInput;
        }

        public override void AttachParameters()
        {
            var states = new List<DeviceState>
            {
                new DeviceState(0, DigitalInputModeParameter.States.GateInput),
                new DeviceState(1, DigitalInputModeParameter.States.RegistrationTagInput)
            };

            if (_withTagHoppingAndTemperatureStrainInput)
            {
                states.Add(new DeviceState(2, DigitalInputModeParameter.States.TagHoppingInput));
                states.Add(new DeviceState(3, DigitalInputModeParameter.States.TemperatureStrainInput));
            }

            AttachParameter<DigitalInputModeParameter>()
                .WithVariableId("V_OutputSettings")
                .WithOverwritingStates(states);
        }
    }
}
