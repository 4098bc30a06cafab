/*
 * Builds and parses frames for a data link. Each frame carries one EMTU byte at offset 0, the
 * source address at 1–2 and the target at 3–4, each with its bytes reversed from BitConverter
 * order, then the payload from offset 5. Received frames addressed to this node become messages
 * raised through MessageReceived. Each sender's EMTU is cached so that GetMtuFor can size later
 * transmissions to that peer. Disposing unsubscribes from and disposes the data link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Datalink;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

namespace Lorsavo.Sdl.SdlClientLibrary.Network.Uart
{
    public class SdlUartNetwork : ISdlNetwork
    {
        /// <summary>
        /// Five header bytes plus at least one payload byte, so a header-only frame is rejected.
        /// </summary>
        private const int MinValidDataLinkFrameLength = 6;
        private const UInt16 EmtuPosition = 0;
        private const UInt16 SourceAddressIndex = 1;
        private const UInt16 TargetAddressIndex = 3;

        /// <summary>
        /// Holds the last EMTU byte received from each source address. Each new frame overwrites
        /// its sender's entry, and entries are never removed.
        /// </summary>
        private readonly Dictionary<UInt16, byte> _emtuCache = new Dictionary<UInt16, byte>();
        private readonly byte _emtu;
        private readonly ICommunicationLogger? _logger;
        private readonly ISdlDataLink _sdlDataLink;

        public event EventHandler<NetMessageReceivedEventArgs> MessageReceived;
        public UInt16 Address { get; }

        public SdlUartNetwork(ISdlDataLink sdlDataLink, UInt16 address, ICommunicationLogger? logger, byte emtu = 0x03)
        {
            Address = address;
            _sdlDataLink = sdlDataLink;
            _logger = logger;
            _emtu = emtu;
            _sdlDataLink.FrameReceived += SdlDataLink_FrameReceived;
        }

        public void Dispose()
        {
            _sdlDataLink.FrameReceived -= SdlDataLink_FrameReceived;
            _sdlDataLink.Dispose();
        }

        public void Transmit(UInt16 targetAddress, byte[] data)
        {
            var dataLinkFrame = new List<byte>();
            dataLinkFrame.Add(_emtu);
            // Reversing the BitConverter output gives the byte order that GetAddressFrom undoes on
            // receipt. For example, 0x0102 goes out as 01 02 on a little-endian host.
            dataLinkFrame.AddRange(BitConverter.GetBytes(Address).Reverse());
            dataLinkFrame.AddRange(BitConverter.GetBytes(targetAddress).Reverse());
            dataLinkFrame.AddRange(data);
            
            _sdlDataLink.Transmit(dataLinkFrame.ToArray());
        }

        public byte GetMtuFor(UInt16 address)
        {
            return Emtu.EmtuToMtu(GetEmtuFor(address));
        }

        private byte GetEmtuFor(UInt16 address)
        {
            var maxEmtu = _sdlDataLink.GetMaxEmtu();
            // Peers never heard from get 0. The result is capped at the data link's maximum, so a
            // cached 5 with a maximum of 3 yields 3.
            var emtu = _emtuCache.ContainsKey(address) ? _emtuCache[address] : (byte)0x00;
            return emtu >= maxEmtu ? maxEmtu : emtu;
        }

        private void SdlDataLink_FrameReceived(object sender, DataLinkFrameReceivedEventArgs e)
        {
            var dataLinkFrame = e.Frame;

            // The target is read before the length check; a frame too short to hold a target, or
            // one for another node, is dropped without logging.
            if (!CheckTargetAddressOf(dataLinkFrame, out var targetAddress))
            {
                return;
            }

            // This is reached only for frames of at least five bytes addressed here, so in
            // practice it rejects frames of exactly five bytes.
            if (!CheckFrameSize(dataLinkFrame))
            {
                _logger?.Warning(LogLayer.Data, Direction.Received,
                    $"DataLink frame was identified as too small and is discarded (frame had {dataLinkFrame.Length} bytes with a minimum of {MinValidDataLinkFrameLength}).");

                return;
            }

            var sourceAddress = GetAddressFrom(dataLinkFrame, SourceAddressIndex);
            var emtu = GetEmtuFrom(dataLinkFrame);
            var message = CreateNetMessage(sourceAddress, targetAddress, emtu, dataLinkFrame);
            // Caching happens after the message is built and before listeners run, so a handler
            // that replies via GetMtuFor already sees this sender's EMTU.
            CacheEmtuFor(sourceAddress, emtu);

            MessageReceived?.Invoke(this, new NetMessageReceivedEventArgs(message));
        }

        private void CacheEmtuFor(UInt16 sourceAddress, byte emtu)
        {
            _emtuCache[sourceAddress] = emtu;
        }

        private bool CheckTargetAddressOf(byte[] dataLinkFrame, out UInt16 targetAddress)
        {
            if (dataLinkFrame.Length < TargetAddressIndex + 2)
            {
                targetAddress = 0;
                return false;
            }

            targetAddress = GetAddressFrom(dataLinkFrame, TargetAddressIndex);
            return targetAddress == Address;
        }

        private static byte GetEmtuFrom(byte[] dataLinkFrame)
        {
            return dataLinkFrame.ElementAt(EmtuPosition);
        }

        private static NetMessage CreateNetMessage(UInt16 sourceAddress, UInt16 targetAddress, byte emtu,
            byte[] dataLinkFrame)
        {
            var payload = new List<byte>(dataLinkFrame);
            // Strips the EMTU byte and both addresses. For example, frame 03 00 10 00 20 AA yields
            // payload AA, source 0x0010 and target 0x0020.
            payload.RemoveRange(0, 5);
            var message = new NetMessage(emtu, sourceAddress: sourceAddress, targetAddress: targetAddress, data: payload.ToArray());
            return message;
        }

        private static bool CheckFrameSize(byte[] dataLinkFrame)
        {
            return dataLinkFrame.Length >= MinValidDataLinkFrameLength;
        }

        private static UInt16 GetAddressFrom(byte[] dataLinkFrame, int addressIndex)
        {
            return BitConverter.ToUInt16(dataLinkFrame.Skip(addressIndex).Take(2).Reverse().ToArray());
        }
    }
}
