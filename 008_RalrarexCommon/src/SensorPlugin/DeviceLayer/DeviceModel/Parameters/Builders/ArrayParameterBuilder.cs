/*
 * Builds array-valued device parameters with element type T. CreateBaseParameter picks an
 * ArrayParameter constructor based on the update interval. AssignPropertiesToBuiltParameter then
 * copies the builder's custom status descriptions and factor onto the result, but only where the
 * built parameter implements the matching interface.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public class ArrayParameterBuilder<TBuilderOf, T> : DeviceParameterBuilder<TBuilderOf>, IArrayParameterBuilder, IHaveFactor
        where TBuilderOf : IDeviceParameter
    {
        #region Events

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        #endregion

        #region Properties

        public IEnumerable<DetailedDeviceStatusDescription> CustomStatusDescriptions
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to 1, so a built parameter that implements IHaveFactor gets a factor of 1
        /// unless this is set first.
        /// </summary>
        public double Factor
        {
            get;
            set;
        } = 1;

        #endregion

        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            // A zero or negative interval, such as 0, selects the constructor without an interval;
            // a positive value such as 500 is passed through.
            return UpdateIntervalMs <= 0
                ? new ArrayParameter<T>(Id, SubIndex)
                : new ArrayParameter<T>(Id, SubIndex, UpdateIntervalMs);
        }

        protected override void AssignPropertiesToBuiltParameter()
        {
            // The base assignments run first; the type checks below then add settings only to
            // parameters that support them and leave others untouched.
            base.AssignPropertiesToBuiltParameter();

            if (_builtParameter is IDetailedDeviceStateParameter detailedDeviceStateParameter)
            {
                detailedDeviceStateParameter.CustomStatusDescriptions = CustomStatusDescriptions;
            }

            if (_builtParameter is IHaveFactor withFactorparameter)
            {
                withFactorparameter.Factor = Factor;
            }
        }

        #endregion
    }
}
