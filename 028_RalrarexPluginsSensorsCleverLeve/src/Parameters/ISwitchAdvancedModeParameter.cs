#region

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

#endregion

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    /// <summary>
    /// Numeric parameter with device states for a switch's advanced mode, adding a check whether it
    /// is enabled.
    /// </summary>
    public interface ISwitchAdvancedModeParameter :
        ILongParameter,
        IHaveNumericParameterProperties,
        IParameterWithDeviceStates
    {
        /// <summary>
        ///     Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </returns>
        bool IsEnabled();
    }
}
