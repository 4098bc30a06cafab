using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.Slim;

/// <summary>
/// Contract for a device link that runs numbered commands and single-byte memory access; Dispose
/// releases the connection.
/// </summary>
public interface ISlimProtocol : IDisposable
{
    /// <summary>
    /// Connects to the device. This step is comparable to a handshaking.
    /// </summary>
    void Connect(int timeoutInMs = 2000);

    /// <summary>
    /// Executes the specified command and returns the response.
    /// </summary>
    /// <param name="commandId">The command identifier.</param>
    /// <param name="timeoutInMs">Timeout for the command.</param>
    /// <param name="expectedResponseBytes">The number of expected response bytes.</param>
    /// <returns>The raw response.</returns>
    byte[] ExecuteCommand(byte commandId, int timeoutInMs, int expectedResponseBytes = 2);

    /// <summary>
    /// Reads the memory.
    /// </summary>
    /// <param name="areaControlByte">The control byte (comparable to addressing a memory area like IRAM or ERAM).</param>
    /// <param name="address">The memory address.</param>
    /// <returns>The data held at the specified memory address</returns>
    byte ReadMemory(
        MemoryAreaControlByte areaControlByte,
        byte address
    );

    /// <summary>
    /// Writes the memory.
    /// </summary>
    /// <param name="areaControlByte">The control byte (comparable to addressing a memory area like IRAM or ERAM).</param>
    /// <param name="address">The memory address.</param>
    /// <param name="data">The data to be written to the memory address.</param>
    /// <returns>True if the read verify value matches with the written data.</returns>
    bool WriteMemory(
        MemoryAreaControlByte areaControlByte,
        byte address,
        byte data
    );
}

/// <summary>
/// This enum contains all available memory areas on Flex devices.
/// </summary>
public enum MemoryAreaControlByte : byte
{
    /// <summary>
    /// Low ram area.
    /// </summary>
    ReadLowRam = 0x01,

    /// <summary>
    /// High ram area.
    /// </summary>
    ReadHighRam = 0x02,

    /// <summary>
    /// Low eeprom area.
    /// </summary>
    ReadLowEeprom = 0x03,

    /// <summary>
    /// High eeprom area.
    /// </summary>
    ReadHighEeprom = 0x04,

    /// <summary>
    /// Low ram write area.
    /// </summary>
    WriteLowRam = 0x05,

    /// <summary>
    /// High ram write area.
    /// </summary>
    WriteHighRam = 0x06,

    /// <summary>
    /// Low eeprom write area.
    /// </summary>
    WriteLowEeprom = 0x07,

    /// <summary>
    /// High eeprom write area.
    /// </summary>
    WriteHighEeprom = 0x08
}
