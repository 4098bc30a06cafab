/*
 * Declares a builder's list of device states and an optional default.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public interface IHaveStatesParameterBuilder
    {
        List<DeviceState> States { get; set; }
        /// <summary>
        /// Nullable, so a builder may set no default state.
        /// </summary>
        DeviceState? DefaultState { get; set; }
    }
}
