/*
 * The byte written to the single-wire output-pin identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum SingleWireOutputPin
{
    Pin2 = 0x00,
    Pin4 = 0x01,
    Pin5 = 0x02
}
