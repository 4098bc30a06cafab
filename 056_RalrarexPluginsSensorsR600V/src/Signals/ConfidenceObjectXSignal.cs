/*
 * Declares confidence signals for objects 4 through 8 as thin typed wrappers around a
 * NumericSignal, each tagged with IConfidenceSignal so callers can tell them apart by that
 * interface. Every class pairs a pass-through constructor with a static GetBuilder that returns a
 * NumericSignalBuilder typed to that same class. Each builder gets an integer number format, no
 * unit, an id ending in the object number and a matching title. The constructor only hands the
 * wrapped signal to NumericSignalDecoratorBase and adds nothing.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals
{
    /// <summary>
    /// Holds no state of its own; every value it exposes comes from the NumericSignal handed to the
    /// decorator base.
    /// </summary>
    public class ConfidenceObject4Signal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public ConfidenceObject4Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// The five classes differ only in the trailing digit, so a new object needs that digit
        /// changed in the class name, the builder's type argument, the id and the title together.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConfidenceObject4Signal>()
                .WithId("Obj_Dist_Msg_Cfg4")
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.None)
                .WithTitle("Object4");
        }
    }

    /// <summary>
    /// Same shape as ConfidenceObject4Signal, bound to id suffix 5 and title Object5.
    /// </summary>
    public class ConfidenceObject5Signal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public ConfidenceObject5Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConfidenceObject5Signal>()
                .WithId("Obj_Dist_Msg_Cfg5")
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.None)
                .WithTitle("Object5");
        }
    }

    public class ConfidenceObject6Signal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public ConfidenceObject6Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConfidenceObject6Signal>()
                .WithId("Obj_Dist_Msg_Cfg6")
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.None)
                .WithTitle("Object6");
        }
    }

    public class ConfidenceObject7Signal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public ConfidenceObject7Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConfidenceObject7Signal>()
                .WithId("Obj_Dist_Msg_Cfg7")
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.None)
                .WithTitle("Object7");
        }
    }

    public class ConfidenceObject8Signal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public ConfidenceObject8Signal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ConfidenceObject8Signal>()
                .WithId("Obj_Dist_Msg_Cfg8")
                .WithNumberFormat(NumberFormat.Integer)
                .WithUnit(Unit.None)
                .WithTitle("Object8");
        }
    }
}
