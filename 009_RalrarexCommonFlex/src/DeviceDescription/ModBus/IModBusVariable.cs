/*
 * Carries per-variable ModBus request arguments, matching the parameters of
 * IModBusApplicationLayer.SendFunction except the data.
 */
namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    public interface IModBusVariable : IFlexVariable
    {
        byte FunctionCode { get; }
        byte? SubFunctionCode { get; }
        byte? ExpectedResponseLength { get; }
        bool ResponseHasSubCode { get; }
        bool IsNetworkByteOrder { get; }
        byte? SpecificResponseByteIndex { get; }
    }
}
