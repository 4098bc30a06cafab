/*
 * Base for the per-output startup state parameters. It decorates a state parameter and provides
 * the two-state list that each subclass passes to its builder.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public abstract class StartupStateParameterBase : StateParameterDecoratorBase, IStartupStateParameterBase
    {
        protected StartupStateParameterBase(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Device value 0 maps to Low and 1 to High, matching the enum ordinals; a fresh list is
        /// returned on every call.
        /// </summary>
        protected static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0, States.Low),
                new DeviceState(1, States.High)
            };
        }

        public enum States
        {
            [Description("Low")]
            Low,
            [Description("High")]
            High
        }
    }
}
