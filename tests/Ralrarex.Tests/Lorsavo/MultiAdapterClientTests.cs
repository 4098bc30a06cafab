/*
 * Drives a multi-adapter client against a simulated K-Line device and checks the values it stores
 * under its data identifiers. The client writes configuration through UDS services, and each test
 * inspects adapter.Server.Identifiers or reads the values back. The tests cover big-endian packing
 * of multi-byte values, range checks that throw before sending, and negative responses for
 * identifiers the device never received.
 */
using System;
using Lorsavo.MultiAdapter.MultiAdapterClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using LorsavoDevice;
using Xunit;

namespace Ralrarex.Tests.Lorsavo;

public class MultiAdapterClientTests
{
    [Fact]
    public void AdapterIsConfiguredOverKLineAndReadsBack()
    {
        // The device acts as the serial port handed to the builder, so the test can read its
        // server state directly.
        var adapter = new KLineDevice(0x01);
        using var client = MultiAdapterClient.Create("COM-test",
            b => b.WithCustomSerialPortImplementation((_, _) => adapter).WithUartKLine("COM-test").WithP2ServerMax(2000));

        client.SetCommunicationMode(CommunicationMode.SWIO);
        client.ConfigureSerialPort(UartBaudrate.Baudrate_115200, UartParity.None, UartStopbits.One);
        client.ConfigureSingleWire(SingleWireOutputPin.Pin4, SingleWirePullResistor.None, true);
        // The transient period 0x1234 is the value that shows up big-endian below as 0x12, 0x34.
        client.ConfigureFlex(false, true, FlexTxAmplitude.Amplitude_5V, 12, FlexGndPin.Pin3, 0x1234, 500);
        client.SetPowerSupplyLevel(5000);
        client.EnableCommunication();

        Assert.Equal(CommunicationMode.SWIO, client.GetCommunicationMode());
        Assert.Equal(5000, client.GetPowerSupplyLevel());
        var stored = adapter.Server.Identifiers;
        // The test expects Baudrate_115200 to be stored as the single byte 0x0C.
        Assert.Equal(new byte[] { 0x0C }, stored[DataIdentifiers.SDL_DID_MA_UART_BAUDRATE]);
        Assert.Equal(new byte[] { 0x01 }, stored[DataIdentifiers.SDL_DID_MA_SINGLEWIRE_OUTPUT_PIN]);
        Assert.Equal(new byte[] { 0x12, 0x34 }, stored[DataIdentifiers.SDL_DID_MA_FLEX_TRANSIENT_PERIOD]);
        Assert.Equal(new byte[] { 0x01 }, stored[DataIdentifiers.SDL_DID_MA_COMMUNICATION_EN]);
    }

    [Fact]
    public void OutOfRangeSettingsAreRefusedAndZeroDelaySkipsTheGapCount()
    {
        var adapter = new KLineDevice(0x01);
        using var client = MultiAdapterClient.Create("COM-test",
            b => b.WithCustomSerialPortImplementation((_, _) => adapter).WithUartKLine("COM-test").WithP2ServerMax(2000));

        // 70000 is out of range and is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => client.SetPowerSupplyLevel(70000));
        // A delay of 100 with a count of 0 is refused.
        Assert.Throws<ArgumentException>(() => client.ConfigureInterByteGap(100, 0));
        // With a zero delay the count 5 is not written at all, as the next assertion shows.
        client.ConfigureInterByteGap(0, 5);
        Assert.False(adapter.Server.Identifiers.ContainsKey(DataIdentifiers.SDL_DID_MA_COMMUNICATION_IB_GAP_COUNT));
        // Since the count identifier was never set, the device answers Request_Out_Of_Range and
        // the client raises it as a ServiceException.
        var error = Assert.Throws<ServiceException>(() => client.GetInterByteGapCount());
        Assert.Equal(NegativeResponseCode.Request_Out_Of_Range, error.Nrc);
    }

    [Fact]
    public void ErrorEventIsDecodedBigEndian()
    {
        var adapter = new KLineDevice(0x01);
        using var client = MultiAdapterClient.Create("COM-test",
            b => b.WithCustomSerialPortImplementation((_, _) => adapter).WithUartKLine("COM-test").WithP2ServerMax(2000));
        // Seven bytes: a four-byte event time 00 00 00 01, a two-byte code 00 02 and a one-byte
        // count 03.
        adapter.Server.Identifiers[DataIdentifiers.SDL_DID_MA_ERROR_EVENT] = new byte[] { 0x00, 0x00, 0x00, 0x01, 0x00, 0x02, 0x03 };

        var error = client.GetErrorEvent();

        // The bytes decode big-endian to event time 1, error code 2 and 3 errors left.
        Assert.Equal((1u, 2u, 3u), (error.EventTime, error.ErrorCode, error.ErrorsLeft));
    }
}
