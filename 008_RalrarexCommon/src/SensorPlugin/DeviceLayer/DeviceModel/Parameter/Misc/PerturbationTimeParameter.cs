/*
 * Describes one long-valued device parameter. The constructor hands the wrapped LongParameter to
 * the decorator base, and the static GetBuilder supplies the variable id, sub-index 2 and title
 * that a builder uses to create it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class PerturbationTimeParameter : LongParameterDecoratorBase, IPerturbationTimeParameter
    {
        public PerturbationTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a new builder on every call. No unit, number format or update interval is set,
        /// so the builder keeps its own values for those.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PerturbationTimeParameter>
            {
                Id = "V_PV_DisruptionFilter",
                SubIndex = 2,
                Title = "Max. perturbation time"
            };
        }
    }
}
