/*
 * Lists two access service options, A2 and DC, stored as 0 and 1.
 */
namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    public enum AccessService
    {
        A2 = 0,
        DC = 1,
    }
}
