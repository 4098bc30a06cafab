/*
 * The byte written to the Flex ground-pin identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum FlexGndPin
{
    Pin2 = 0x00,
    Pin3 = 0x01
}
