using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators
{
    /// <summary>
    /// Interface for Validations to determine if a sensor should be shown in the Transfer List and Visualization
    /// </summary>
    public interface IValidation
    {
        /// <summary>
        /// Validates the sensor against the given validation rules
        /// </summary>
        /// <param name="sensor">The Sensor that should be validated</param>
        /// <param name="error">Returns the error message if the validation fails</param>
        bool IsValidFor(ISensor sensor, out string error);
    }
}
