/*
 * Exposes sub-index 4 of V_MdcDescriptor as a power-of-ten exponent and derives from it a float
 * factor of ten to that power.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
    public class MdcScaleExponentParameter : LongParameterDecoratorBase, IMdcScaleExponentParameter
    {
        public MdcScaleExponentParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Math.Pow works in double and the result is narrowed to float: Value 3 gives 1000, Value
        /// -2 gives 0.01, and exponents above 38 become float infinity.
        /// </summary>
        public float ActualFactor => (float) Math.Pow(10, Value);

        public static IDeviceParameterBuilder GetBuilder() { return new LongParameterBuilder<MdcScaleExponentParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(4).WithTitle("Scale exponent"); }
    }
}
