/*
 * Combines a long-valued parameter with unit providing and adds one inactivity query for
 * implementers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters
{
    public interface IAnalogModeParameter : ILongParameter, IUnitProvidingParameter
    {
        /// <summary>
        /// Has no default body, so each implementing class must supply it.
        /// </summary>
        public bool IsInactive();
    }
}
