/*
 * The byte written to the single-wire pull-resistor identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum SingleWirePullResistor
{
    None = 0x00,
    PullUp = 0x01,
    PullDown = 0x02
}
