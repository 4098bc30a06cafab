/*
 * Device health levels, from 0 for OperatingProperly up to 4 for Failure.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum DeviceStatus
{
    OperatingProperly = 0,
    MaintenanceRequired = 1,
    OutOfSpecification = 2,
    FunctionalCheck = 3,
    Failure = 4
}
