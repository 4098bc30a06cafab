/*
 * Exposes sub-index 3 of V_InputOutputSettings, titled Mode, next to the Function entry at
 * sub-index 2. No state list is declared here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    //--------------------------------------------
    //Clause: 7.2.2.1 Input-Output Settings
    //Index: 3 (0x03)
    public class Output1ModeParameter : OutputModeParameterBase, IOutput1ModeParameter
    {        
        public Output1ModeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// This class does not define CreateStates, so the call resolves to the static method
        /// inherited through OutputModeParameterBase.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output1ModeParameter>()
                .WithVariableId("V_InputOutputSettings")
                .WithSubIndex(3)
                .WithTitle("Mode")
                .WithOverwritingStates(CreateStates());
        }
    }
}
