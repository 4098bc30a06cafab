/*
 * Tries to build a condition handler for a sensor and reports success through the return value.
 */
namespace Ralrarex.Common.Devices.DeviceMenu;

public interface ICondition
{
    bool TryCreateConditionHandler(ISensor sensor, out IConditionHandler conditionHandler);
}
