/*
 * Maps network messages onto CAN frames. Outgoing data is padded to 8 bytes and sent under an
 * identifier packing the EMTU, the source and the target address. Incoming frames not addressed to
 * this node are dropped; the rest update a per-sender EMTU cache and are raised as
 * MessageReceived. The cache links both directions, because sends reuse the EMTU last received
 * from that peer.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Can;
using Lorsavo.Sdl.SdlClientLibrary.Network.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Utils.Can;

namespace Lorsavo.Sdl.SdlClientLibrary.Network.Can;

public class CanNetwork : ISdlNetwork
{
    public event EventHandler<NetMessageReceivedEventArgs> MessageReceived;

    public ushort Address { get; }
    /// <summary>
    /// 0x1AF0 shifted into the top bits gives 0x1AF00000. The EMTU takes 2 bits at 16–17, the
    /// source bits 8–15 and the target bits 0–7.
    /// </summary>
    private const uint CanIdBase = (0b0001_1010_1111_0000 << 16);
    private const uint EmtuMask = (0b0000_0011);
    private const byte EmtuShift = 16;
    private const byte SourceAddressShift = 8;
    private readonly ICanDataLink _canDataLink;
    private readonly Dictionary<ushort, byte> _emtuCache = new();

    public CanNetwork(ICanDataLink canDataLink, ushort address, ICommunicationLogger logger)
    {
        Address = address;

        _canDataLink = canDataLink;
        _canDataLink.FrameReceived += CanDataLink_FrameReceived;
    }

    public void Dispose()
    {
        // Disposing the network also disposes the data link it was given.
        _canDataLink.FrameReceived -= CanDataLink_FrameReceived;
        _canDataLink.Dispose();
    }

    public void Transmit(ushort targetAddress, byte[] data)
    {
        var dataToTransmit = new List<byte>();
        dataToTransmit.AddRange(data);
        FillRemainingElements(dataToTransmit);

        uint id = CreateCanId(targetAddress, Address, GetEmtu(targetAddress));

        _canDataLink.Transmit(id, dataToTransmit.ToArray());
    }

    public byte GetMtuFor(ushort address)
    {
        byte emtu = GetEmtuFor(address);

        return Emtu.EmtuToMtu(emtu);
    }

    private byte GetEmtuFor(ushort address)
    {
        byte maxEmtu = _canDataLink.GetMaxEmtu();
        // Unlike GetEmtu, an unknown address counts as EMTU 0 here. A cached value is capped at
        // the data link's maximum: cached 3 with maximum 2 gives 2.
        byte lastUsedEmtu = _emtuCache.ContainsKey(address) ? _emtuCache[address] : (byte)0;
        return (lastUsedEmtu < maxEmtu) ? lastUsedEmtu : maxEmtu;
    }

    private void CanDataLink_FrameReceived(object sender, CanFrameReceivedEventArgs e)
    {
        // The identifier base is not checked, so any frame whose low byte equals Address is
        // accepted.
        ParseCanId(e.CanFrame.Id, out byte targetAddress, out byte sourceAddress, out byte emtu);
        if (Address != targetAddress)
            return;

        var netMessage = CreateNetMessage(e.CanFrame.Data, emtu, targetAddress, sourceAddress);
        MessageReceived?.Invoke(this, new NetMessageReceivedEventArgs(netMessage));
    }

    private NetMessage CreateNetMessage(byte[] data, byte emtu, ushort targetAddress, ushort sourceAddress)
    {
        _emtuCache[sourceAddress] = emtu;
        var dataToTransmit = new List<byte>(data);
        // The data is copied into a new array, and any padding the sender added stays in it.
        return new NetMessage(emtu, sourceAddress, targetAddress, dataToTransmit.ToArray());
    }

    private byte GetEmtu(ushort targetAddress)
    {
        if (_emtuCache.ContainsKey(targetAddress))
            return _emtuCache[targetAddress];
        else return _canDataLink.GetMaxEmtu();
    }

    public static uint CreateCanId(uint destinationAddress, uint sourceAddress, byte emtu)
    {
        // Example: EMTU 2, source 0x10 and target 0x20 give 0x1AF00000 | 0x20000 | 0x1000 | 0x20 =
        // 0x1AF21020. Only the EMTU is masked, so 5 becomes 1. The addresses are not masked, so
        // each must fit in one byte to stay in its own field.
        return (CanIdBase | ((emtu & EmtuMask) << EmtuShift) | (sourceAddress << SourceAddressShift) | destinationAddress);
    }

    public static void ParseCanId(uint canId, out byte targetAddress, out byte sourceAddress, out byte emtu)
    {
        // This reverses CreateCanId, so 0x1AF21020 yields target 0x20, source 0x10 and EMTU 2.
        targetAddress = (byte)((canId >> 0) & 0xFF);
        sourceAddress = (byte)((canId >> SourceAddressShift) & 0xFF);
        emtu = (byte)((canId >> EmtuShift) & EmtuMask);
    }

    private static void FillRemainingElements(List<byte> data)
    {
        // Pads with zero bytes up to 8, so a 3-byte payload gains 5 zeros; longer payloads are
        // sent unchanged.
        if (data.Count < 8)
            data.AddRange(new byte[8 - data.Count]);
    }
}
