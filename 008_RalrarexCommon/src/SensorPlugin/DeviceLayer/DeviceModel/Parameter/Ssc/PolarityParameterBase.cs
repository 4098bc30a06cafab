/*
 * Names the polarity states a wrapped LongParameter can be shown in, and hands that parameter to
 * LongParameterDecoratorBase through the protected constructor. Only the enum and the constructor
 * are declared, and nothing here maps device values to the states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    public abstract class PolarityParameterBase : LongParameterDecoratorBase, IPolarityParameter
    {
        public enum States
        {
            [Description("Active high")]
            ActiveHigh = 0,

            [Description("Active low")]
            ActiveLow = 1,

            [Description("Normally open")]
            NormallyOpen = 2,

            [Description("Normally closed")]
            NormallyClosed = 3,

            /// <summary>
            /// Normal and Inverted carry no Description attribute, unlike the four members above
            /// them.
            /// </summary>
            Normal = 4,

            Inverted = 5
        }

        protected PolarityParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
