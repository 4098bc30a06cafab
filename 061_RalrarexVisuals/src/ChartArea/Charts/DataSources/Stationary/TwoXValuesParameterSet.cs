/*
 * Holds two long device parameters and exposes their scaled values as X1 and X2. It also lists
 * both parameters, so a consumer can attach to and detach from their ValueChanged events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class TwoXValuesParameterSet
    {
        private readonly ILongParameter _x1LongParameter;

        private readonly ILongParameter _x2LongParameter;

        /// <summary>
        /// Both parameters are required; a null one throws ArgumentNullException at construction.
        /// </summary>
        public TwoXValuesParameterSet(ILongParameter x1Parameter, ILongParameter x2Parameter)
        {
            _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
            _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
        }

        /// <summary>
        /// Reads ScaledValue on each access, so the value follows the device parameter.
        /// </summary>
        public double X1 => _x1LongParameter.ScaledValue;

        public double X2 => _x2LongParameter.ScaledValue;

        public IEnumerable<IDeviceParameter> GetParameters()
        {
            return new List<IDeviceParameter>
            {
                _x1LongParameter,
                _x2LongParameter
            };
        }
    }
}
