/*
 * Presents sub-index 1 of the variable V_IOut_Source as a choice between two measured quantities.
 * GetBuilder supplies the location, the title and the mapping from raw values to states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class SelectOutputSourceParameter : LongParameterDecoratorBase, ISelectOutputSourceParameter
    {
        public SelectOutputSourceParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw 0 maps to ConductivityOrConcentration and raw 1 to Temperature. Here these values
        /// match the enum's own default numbering.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SelectOutputSourceParameter>()
            .WithVariableId("V_IOut_Source")
            .WithSubIndex(1)
            .WithTitle("Select source")
            .WithState(0, States.ConductivityOrConcentration)
            .WithState(1, States.Temperature);


        public enum States
        {
            /// <summary>
            /// The Description text attached to each member is the label for that state, and this
            /// one names both quantities in a single label.
            /// </summary>
            [Description("Conductivity/Concentration")] ConductivityOrConcentration,
            [Description("Temperature")] Temperature
        }
    }
}
