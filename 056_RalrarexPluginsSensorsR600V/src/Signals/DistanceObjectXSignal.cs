/*
 * Declares distance signals for objects 1 through 3, each wrapping a NumericSignal and tagged with
 * IDistanceSignal. Each class has a static GetBuilder that sets an id, the meter unit, a dynamic
 * three-decimal format, a title and a factor of 0.001.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals
{
    public class DistanceObject1Signal : NumericSignalDecoratorBase, IDistanceSignal
    {
        public DistanceObject1Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Unlike the confidence builders, this one sets a unit and a factor, and the three-decimal
        /// format matches the thousandths step of the 0.001 factor.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<DistanceObject1Signal>()
                .WithId("Obj_Dist_Msg_Dist1")
                .WithNumberFormat(NumberFormat.DynamicThreeDecimal)
                .WithUnit(Unit.Meter)
                .WithTitle("Object1")
                .WithFactor(0.001);
        }
    }

    public class DistanceObject2Signal : NumericSignalDecoratorBase, IDistanceSignal
    {
        public DistanceObject2Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            // The unit and format calls come in a different order than in the other two builders,
            // but the values set are the same.
            return new NumericSignalBuilder<DistanceObject2Signal>()
                .WithId("Obj_Dist_Msg_Dist2")
                .WithUnit(Unit.Meter)
                .WithNumberFormat(NumberFormat.DynamicThreeDecimal)
                .WithTitle("Object2")
                .WithFactor(0.001);
        }
    }

    public class DistanceObject3Signal : NumericSignalDecoratorBase, IDistanceSignal
    {
        public DistanceObject3Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<DistanceObject3Signal>()
                .WithId("Obj_Dist_Msg_Dist3")
                .WithNumberFormat(NumberFormat.DynamicThreeDecimal)
                .WithUnit(Unit.Meter)
                .WithTitle("Object3")
                .WithFactor(0.001);
        }
    }
}
