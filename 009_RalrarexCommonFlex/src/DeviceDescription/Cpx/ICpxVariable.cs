/*
 * Adds a settable command id string to the common variable contract.
 */
namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    public interface ICpxVariable : IFlexVariable
    {
        string CommandId { get; set; }
    }
}
