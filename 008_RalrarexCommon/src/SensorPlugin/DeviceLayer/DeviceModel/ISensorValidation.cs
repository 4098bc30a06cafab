/*
 * Validates one sensor and returns a validation result.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

public interface ISensorValidation
{
    SensorValidationResult Execute(ISensor sensor);
}
