namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

/// <summary>
/// Indicates that the sensor limits of the parameter have to be handled in a special way because they
/// are not the same in the device and in the parameter, but there is a mapping in both directions between
/// the limits in the device and in the value that is displayed to the user.
/// One example for such a parameter is <see cref="DeviceLayer.DeviceModel.Parameters.Implementations.SensorAdjustment.Timing.OnOffDelayParameter"/>.
/// Here the sensor limits are from 0 to 60000 in the device, but the minimum value for the user is -60000 and not 0,
/// so there is a parameter <see cref="DeviceLayer.DeviceModel.Parameters.Implementations.SensorAdjustment.Timing.OnOffDelayParameter.DisplayMinimumValue"/> with
/// the value -60000 and the parameter <see cref="DeviceLayer.DeviceModel.Parameters.Implementations.SensorAdjustment.Timing.OnOffDelayParameter.DisplayMaximumValue"/>
/// with the value 60000. The value "0" in the device needs to be mapped to the value "0" in the user space and thus
/// creates a mapping with a "gab" in the value space.
/// In case of such a parameter, two mapping functions need to be defined to make conversions between the internal
/// value in the parameter and in the device and the displayed value from the GUI and vice-versa.
/// This time however, the mapping functions are implemented by the specific sensor parameter that can specify the
/// correct mapping and bypass the otherwise correct mapping that is described in the defined <see cref="IHaveSensorLimits"/>
/// interface.
/// </summary>
public interface IHaveDisplayMappingFunction : IHaveSensorLimitsThatDifferFromUi
{
    /// <summary>
    /// Maps the internal device value to the display value. With the on/off delay example, device
    /// values 0 to 60000 are shown on a -60000 to 60000 scale.
    /// </summary>
    double MapInternalValueToDisplay();

    /// <summary>
    /// Parses user input and maps it back to the internal value, replacing the default limit
    /// mapping of IHaveSensorLimits.
    /// </summary>
    double MapFromDisplay(string input);
}
