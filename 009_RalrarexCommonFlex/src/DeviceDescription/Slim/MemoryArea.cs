/*
 * Lists memory area choices, with Undefined as the zero default.
 */
namespace Ralrarex.Common.Flex.DeviceDescription.Slim
{
    public enum MemoryArea
    {
        Undefined = 0,
        RAM = 1,
        EEProm = 2
    }
}
