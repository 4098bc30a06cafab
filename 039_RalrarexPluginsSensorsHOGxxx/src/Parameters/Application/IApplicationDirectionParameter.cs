/*
 * Declares a long-valued parameter that also reports, as a boolean, whether its direction is
 * clockwise.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public interface IApplicationDirectionParameter : ILongParameter
    {
        /// <summary>
        /// true => clockwise, false => counterclockwise;
        /// </summary>
        bool DirectionIsCw();
    }
}
