/*
 * Covers the FlexCom application calls: connect, bootloader start, download and package transfer,
 * and the lettered read, write, measure and custom commands, which return byte arrays. Suffixes
 * such as A1, A2, A7, A8 and DC match names in the FlexCom ReadInstructions and WriteInstructions
 * enums.
 */
using System;

namespace Ralrarex.Common.Flex.Protocol.Application.FlexCom
{
    public interface IFlexComApplicationLayer : ICanConnect, IDisposable
    {
        bool StartBootloader();

        bool InitiateDownload();

        bool TransmitPackage(byte[] packageData);

        byte[] DataCollect_DC(byte bytesToRead, byte addressSpace, ushort address);
        byte[] WriteFlash_A1(ushort address, byte[] data);
        byte[] ReadFlash_A2(ushort address);
        byte[] Measure_A9();
        byte[] SendCustomCommand(string commandId, string? commandParameter = null);
        byte[] ReadRam_A8(ushort address);
        byte[] WriteRam_A7(ushort address, byte[] data);
        byte[] EnableRelayLicense();
        byte[] DisableRelayLicense();
    }
}
