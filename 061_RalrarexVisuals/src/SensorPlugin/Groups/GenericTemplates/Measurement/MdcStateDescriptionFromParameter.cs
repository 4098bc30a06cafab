/*
 * State description whose title, number format, unit and factor are read live from a device
 * parameter of type TParameter on each property access. Until AssignDeviceModel is called, or
 * while the device has no such parameter attached, they fall back to an empty title, General
 * format, the NotDefinedByUnitCode26 unit and a factor of 1.0. IsUnitDefined and
 * IsScaleFactorDefined are always true, so MdcMeasurementValueViewModel never replaces this
 * state's unit or scale with its MDC unit or scale parameter.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public class MdcStateDescriptionFromParameter<TParameter> : IMdcStateDescriptionFromParameter
            where TParameter : class, IDeviceParameter, IHaveUnit, IHaveFactor, IHaveNumberFormat
    {
        #region Fields

        private IDeviceModel _deviceModel;

        #endregion

        #region Constructors and Destructors

        public MdcStateDescriptionFromParameter(Enum mdcState)
        {
            MdcStateFlag = mdcState;
        }

        #endregion

        #region Interface IMdcStateDescription

        public Enum MdcStateFlag { get; }

        public string Title => GetParameter()?.Title ?? string.Empty;

        public NumberFormat NumberFormat => GetParameter()?.NumberFormat ?? NumberFormat.General;

        public Unit Unit => GetParameter()?.Unit ?? Unit.NotDefinedByUnitCode26;

        public double ScaleFactor => GetParameter()?.Factor ?? 1.0;

        /// <summary>
        /// Never assigned here, so both stay null and the scaled ranges below are null as well.
        /// </summary>
        public double? MinRange { get; }

        public double? MaxRange { get; }

        public bool IsUnitDefined => true;

        public bool IsScaleFactorDefined => true;

        public double? ScaledMinRange => MinRange.HasValue ? Math.Round(MinRange.GetValueOrDefault() * ScaleFactor) : (double?)null;

        public double? ScaledMaxRange => MaxRange.HasValue ? Math.Round(MaxRange.GetValueOrDefault() * ScaleFactor) : (double?)null;

        #endregion

        #region Interface IMdcStateDescriptionFromParameter

        public void AssignDeviceModel(IDeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }

        #endregion

        #region Methods

        private TParameter GetParameter()
        {
            if (_deviceModel == null)
            {
                return null;
            }

            // The parameter is fetched only when attached; otherwise the null result triggers the
            // fallbacks above.
            return _deviceModel.IsParameterAttached<TParameter>() ? _deviceModel.GetParameter<TParameter>() : null;
        }

        #endregion
    }
}
