/*
 * Describes one MDC source state with fixed display values: a title taken from the state enum's
 * description, a number format, optional ranges, and an optional unit and scale factor. Assigning
 * Unit or ScaleFactor also sets its IsDefined flag. That flag makes MdcMeasurementValueViewModel
 * use the assigned value instead of the device's unit or scale parameter, even when it equals the
 * default.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public class MdcStateDescription : IMdcStateDescription
    {
        #region Fields

        /// <summary>
        /// With the default of 1.0, the scaled ranges equal the rounded raw ranges until a factor
        /// is set.
        /// </summary>
        private double _scaleFactor = 1.0;

        private Unit _unit = Unit.NotDefinedByUnitCode26;

        #endregion

        #region Constructors and Destructors

        public MdcStateDescription(Enum mdcState)
        {
            MdcStateFlag = mdcState;
            Title = MdcStateFlag.GetDescription();
        }

        #endregion

        #region Interface IMdcStateDescription

        public Enum MdcStateFlag { get; }

        public string Title { get; set; }

        public NumberFormat NumberFormat { get; set; } = NumberFormat.Default;

        public double? MinRange { get; set; }

        public double? MaxRange { get; set; }

        public bool IsUnitDefined { get; private set; }

        public bool IsScaleFactorDefined { get; private set; }

        public Unit Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                IsUnitDefined = true;
            }
        }

        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                _scaleFactor = value;
                IsScaleFactorDefined = true;
            }
        }

        /// <summary>
        /// Math.Round rounds halves to even: MinRange 0.25 with factor 10 gives 2.5, which rounds
        /// to 2. The result is null while MinRange is unset.
        /// </summary>
        public double? ScaledMinRange => MinRange.HasValue ? Math.Round(MinRange.GetValueOrDefault() * ScaleFactor) : (double?)null;

        public double? ScaledMaxRange => MaxRange.HasValue ? Math.Round(MaxRange.GetValueOrDefault() * ScaleFactor) : (double?)null;
        #endregion
    }
}
