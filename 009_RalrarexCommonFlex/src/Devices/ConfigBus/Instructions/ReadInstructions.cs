/*
 * Lists ConfigBus read instructions; None is 0, and the rest carry explicit hex codes that are not
 * listed in numeric order.
 */
namespace Ralrarex.Common.Flex.Devices.ConfigBus.Instructions
{
    public enum ReadInstructions
    {
        None = 0,
        ProductTypeFeCommand = 0x01,
        HardwareVersion = 0x02,
        SoftwareVersion = 0x03,
        Measurement = 0x10,
        MeasurementPac50 = 0x30,
        MeasurementLbfs2 = 0x45,
        SerialNumber = 0x31,
        ProductionDate = 0x32,
    }
}
