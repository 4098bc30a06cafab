/*
 * Exposes sub-index 3 of the process-value disruption filter variable as a typed long parameter
 * titled "Distance".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class PerturbationDistanceParameter : LongParameterDecoratorBase, IPerturbationDistanceParameter
    {
        public PerturbationDistanceParameter(LongParameter parameter)
            : base(parameter)
        {

        }

        /// <summary>
        /// No unit or update interval is given, so both come from the builder defaults.
        /// VariableIdentifier resolves through the enclosing namespace.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<PerturbationDistanceParameter>
            {
                Id = VariableIdentifier.V_PV_DisruptionFilter,
                SubIndex = 3,
                Title = "Distance"
            };
    }
}
