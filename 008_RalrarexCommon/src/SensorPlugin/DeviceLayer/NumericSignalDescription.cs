using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Describes a numeric signal with its scaling factor, and the unit and number format it takes
    /// while its source is selected; the defaults are factor 1 and a 100 ms sampling interval.
    /// </summary>
    public class NumericSignalDescription : DeviceSignalDescriptionBase
    {
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId,
                                        double factor = 1, double intervalMs = 100) 
            : base(requiredStateFlag, name, signalId, intervalMs)
        {
            Factor = factor;
        }

        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId, double factor,
                                        Unit unit, NumberFormat numberFormat)
            : this(requiredStateFlag, name, signalId, factor)
        {
            Unit = unit;
            NumberFormat = numberFormat;
        }

        /// <summary>
        /// The title comes from the selected state (its description) or stays the signal's own.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, TitleSource titleSource, string signalId, double factor,
                                        Unit unit, NumberFormat numberFormat)
            : this(requiredStateFlag, titleSource == TitleSource.StateFlag ? requiredStateFlag.GetDescription() : null,
                   signalId, factor, unit, numberFormat)
        {
        }

        public double Factor { get; }

        /// <summary>
        /// Null where the description leaves the signal's unit as it is.
        /// </summary>
        public Unit? Unit { get; }

        public NumberFormat? NumberFormat { get; }
    }
}
