/*
 * Fixed 16-bit data identifiers that MultiAdapterClient passes to every read and write it sends to
 * the adapter. Related settings share a range: 0x100x for power and measurements, 0x102x for
 * communication, 0x103x for UART and line inversion, 0x104x for Flex, 0x105x for single wire and
 * 0x106x for diagnostics.
 */
using System.Runtime.CompilerServices;

namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary;

public static class DataIdentifiers
{
    /// <summary>
    /// The enable flag takes one byte, 0x00 or 0x01; the voltage setpoint is written and read back
    /// as two bytes.
    /// </summary>
    public static ushort SDL_DID_MA_POWERSUPPLY_EN = 0x1000;
    public static ushort SDL_DID_MA_POWERSUPPLY_VOLTAGE = 0x1001;
    /// <summary>
    /// Read-only measurements, each decoded by MultiAdapterClient as an unsigned 16-bit value.
    /// </summary>
    public static ushort SDL_DID_MA_POWERSUPPLY_VOLTAGE_MEASURE = 0x1010;
    public static ushort SDL_DID_MA_SENSORSUPPLY_VOLTAGE_MEASURE = 0x1011;
    public static ushort SDL_DID_MA_USB_VBUS_VOLTAGE_MEASURE = 0x1012;
    public static ushort SDL_DID_MA_FLEX_RX_CURRENT = 0x1013;

    /// <summary>
    /// A single-byte enable plus mode; the inter-byte delay and gap count are validated before they
    /// are written.
    /// </summary>
    public static ushort SDL_DID_MA_COMMUNICATION_EN = 0x1020;
    public static ushort SDL_DID_MA_COMMUNICATION_MODE = 0x1021;
    public static ushort SDL_DID_MA_COMMUNICATION_IB_DELAY = 0x1022;
    public static ushort SDL_DID_MA_COMMUNICATION_IB_GAP_COUNT = 0x1023;

    /// <summary>
    /// UART settings take the one-byte index of the matching enum, not the raw rate or bit count.
    /// </summary>
    public static ushort SDL_DID_MA_UART_INVERT_TX = 0x1030;
    public static ushort SDL_DID_MA_UART_INVERT_RX = 0x1031;
    public static ushort SDL_DID_MA_UART_BAUDRATE = 0x1032;
    public static ushort SDL_DID_MA_UART_PARITY = 0x1033;
    public static ushort SDL_DID_MA_UART_STOPBITS = 0x1034;

    public static ushort SDL_DID_MA_FLEX_INVERT_TX = 0x1036;
    public static ushort SDL_DID_MA_FLEX_INVERT_RX = 0x1037;

    public static ushort SDL_DID_MA_RS485_INVERT_TX = 0x1038;
    public static ushort SDL_DID_MA_RS485_INVERT_RX = 0x1039;

    public static ushort SDL_DID_MA_SWIO_INVERT_TXRX = 0x103A;

    /// <summary>
    /// The Flex identifiers are all written together by ConfigureFlex, except TX idle, which
    /// SetFlexSupply writes alone.
    /// </summary>
    public static ushort SDL_DID_MA_FLEX_TX_IDLE = 0x1040;
    public static ushort SDL_DID_MA_FLEX_TRANSIENT_PERIOD = 0x1041;
    public static ushort SDL_DID_MA_FLEX_RX_SUPPRESSION_FADEOUT = 0x1042;
    public static ushort SDL_DID_MA_FLEX_TX_AMPLITUDE = 0x1043;
    public static ushort SDL_DID_MA_FLEX_RX_THRESHOLD = 0x1044;
    public static ushort SDL_DID_MA_FLEX_GND_PIN = 0x1045;
    public static ushort SDL_DID_MA_FLEX_IDLE_CURRENT_REFERENCE = 0x1046;

    public static ushort SDL_DID_MA_SINGLEWIRE_PULL_RESISTOR = 0x1050;
    public static ushort SDL_DID_MA_SINGLEWIRE_OUTPUT_PIN = 0x1051;

    public static ushort SDL_DID_MA_DEBUG_MODE = 0x1060;
    /// <summary>
    /// ResetErrorState writes 0x00 here and GetErrorState reads back its first byte.
    /// </summary>
    public static ushort SDL_DID_MA_ERROR_STATE = 0x1061;
    public static ushort SDL_DID_MA_UID = 0x1062;
    public static ushort SDL_DID_MA_PRODUCT_CONF = 0x1063;
    /// <summary>
    /// The response is parsed by ErrorEvent, which needs at least seven bytes; a shorter response
    /// leaves all of its fields at zero.
    /// </summary>
    public static ushort SDL_DID_MA_ERROR_EVENT = 0x1064;
}
