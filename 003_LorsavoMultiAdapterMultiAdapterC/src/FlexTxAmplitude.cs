/*
 * The byte written to the Flex TX amplitude identifier.
 */
namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public enum FlexTxAmplitude
{
    Amplitude_2_5V = 0x00,
    Amplitude_5V = 0x01
}
