/*
 * Attaches a minimum and a maximum analog output parameter to a device model when AttachParameters
 * runs. Both use the variable V_Output_2PointScaler and differ only in sub-index, share the title
 * Output and the factor 0.1, and take the voltage unit passed to the constructor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O500.DeviceModelAdditions
{
    /// <summary>
    /// Addition to add analog output parameters to a <see cref="IDeviceModel"/> 
    /// </summary>
    public class AnalogOutputAddition : DeviceModelAdditionBase
    {
        /// <summary>
        /// Shared by both parameters, so minimum and maximum are scaled alike.
        /// </summary>
        private const double AnalogOutputScaleFactor = 0.1;
        private readonly Unit _voltageUnit;

        /// <summary>
        /// Initializes AnalogOutputAddition
        /// </summary>
        /// <param name="voltageUnit"></param>
        public AnalogOutputAddition(Unit voltageUnit)
        {
            // Held until AttachParameters, which applies it to both parameters.
            _voltageUnit = voltageUnit;
        }

        /// <summary>
        /// Attach parameters to you <see cref="IDeviceModel"/>
        /// </summary>
        public override void AttachParameters()
        {
            AttachParameter<AnalogOutputMinValueLongParameter>()
                .WithVariableId("V_Output_2PointScaler")
                .WithSubIndex(3)
                .WithFactor(AnalogOutputScaleFactor)
                .WithTitle("Output")
                .WithUnit(_voltageUnit);

            // Sub-index 5 of the same variable the minimum reads at sub-index 3.
            AttachParameter<AnalogOutputMaxValueLongParameter>()
                .WithSubIndex(5)
                .WithVariableId("V_Output_2PointScaler")
                .WithTitle("Output")
                .WithFactor(AnalogOutputScaleFactor)
                .WithUnit(_voltageUnit);
        }
    }
}
