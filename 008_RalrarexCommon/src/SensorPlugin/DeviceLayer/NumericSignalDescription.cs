using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription
{
    /// <summary>
    /// Describes a numeric signal with its scaling factor and offset; the defaults are factor 1,
    /// offset 0 and a 100 ms sampling interval.
    /// </summary>
    public class NumericSignalDescription : DeviceSignalDescriptionBase, IHaveDeviceSignalNumericProperties
    {
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId,
                                        double factor = 1, double intervalMs = 100, double offset = 0) 
            : base(requiredStateFlag, name, signalId, intervalMs)
        {
            Factor = factor;
            Offset = offset;
        }

        /// <summary>
        /// A description that also gives the signal its unit, number format, offset and value range
        /// while its state is selected; precision is the sampling interval in milliseconds, as the
        /// interval of the shorter form. The default Y range is the one a chart starts with.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId, double factor, Unit unit,
                                        NumberFormat numberFormat, Func<double, double> setScaledValueNaNIfOutOfRangeFunc,
                                        double precision, double offset = 0, double minValue = 0, double maxValue = 0,
                                        double yMinDefault = 0, double yMaxDefault = 0)
            : this(requiredStateFlag, name, signalId, factor, precision)
        {
            Unit = unit;
            NumberFormat = numberFormat;
            SetScaledValueNaNIfOutOfRangeFunc = setScaledValueNaNIfOutOfRangeFunc;
            Offset = offset;
            MinValue = minValue;
            MaxValue = maxValue;
            YMinDefault = yMinDefault;
            YMaxDefault = yMaxDefault;
            HasNumericProperties = true;
        }

        /// <summary>
        /// The shorter form with the unit and number format the signal takes while its state is
        /// selected.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId, double factor, Unit unit,
                                        NumberFormat numberFormat)
            : this(requiredStateFlag, name, signalId, factor, unit, numberFormat, null, 100)
        {
        }

        /// <summary>
        /// The form the O200 plugin names: the process data entry and number format, the name being
        /// the state's description.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, string ioLinkIndex, NumberFormat numberFormat,
                                        Unit unit = Unit.None, double factor = 1)
            : this(requiredStateFlag, requiredStateFlag.GetDescription(), ioLinkIndex, factor, unit, numberFormat)
        {
        }

        /// <summary>
        /// The shortest form with a unit: the signal keeps its own number format.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId, double factor, Unit unit)
            : this(requiredStateFlag, name, signalId, factor, unit, NumberFormat.Default)
        {
        }

        /// <summary>
        /// The title comes from the selected state (its description) or stays the signal's own.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, TitleSource titleSource, string signalId, double factor,
                                        Unit unit, NumberFormat numberFormat,
                                        Func<double, double> setScaledValueNaNIfOutOfRangeFunc = null, double precision = 100,
                                        double offset = 0, double minValue = 0, double maxValue = 0,
                                        double yMinDefault = 0, double yMaxDefault = 0)
            : this(requiredStateFlag, titleSource == TitleSource.StateFlag ? requiredStateFlag.GetDescription() : null,
                   signalId, factor, unit, numberFormat, setScaledValueNaNIfOutOfRangeFunc, precision, offset, minValue,
                   maxValue, yMinDefault, yMaxDefault)
        {
        }

        /// <summary>
        /// The longer form with the title from the selected state or the signal's own.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, TitleSource titleSource, string signalId, double factor,
                                        Unit unit, NumberFormat numberFormat, Func<double, double> setScaledValueNaNIfOutOfRangeFunc,
                                        double precision, double offset = 0)
            : this(requiredStateFlag, titleSource == TitleSource.StateFlag ? requiredStateFlag.GetDescription() : null,
                   signalId, factor, unit, numberFormat, setScaledValueNaNIfOutOfRangeFunc, precision, offset)
        {
        }

        /// <summary>
        /// The form with a scale factor and the largest value the signal shows.
        /// </summary>
        public NumericSignalDescription(Enum requiredStateFlag, string name, string signalId, double scaleFactor, Unit unit,
                                        NumberFormat numberFormat, double maximum)
            : this(requiredStateFlag, name, signalId, scaleFactor, unit, numberFormat, null, 100, maxValue: maximum)
        {
        }

        public string Title => Name;

        public double Factor { get; }

        public double Offset { get; }

        public Unit Unit { get; }

        public NumberFormat NumberFormat { get; }

        public Func<double, double> SetScaledValueNaNIfOutOfRangeFunc { get; }

        public double MinValue { get; }

        public double MaxValue { get; }

        public double YMinDefault { get; }

        public double YMaxDefault { get; }

        /// <summary>
        /// Whether the description gives more than the factor (the longer constructor).
        /// </summary>
        internal bool HasNumericProperties { get; }
    }
}
