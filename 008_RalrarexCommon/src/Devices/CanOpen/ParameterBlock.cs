using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A block of parameters the device stores on "save" written to its sub-index of 1010h and restores
/// to their defaults on "load" written to the same sub-index of 1011h (CiA 301; the restored values
/// take effect after a reset). What 1010h reads tells how the block is stored: bit 0 on command, bit
/// 1 autonomously; a block restores when 1011h reads bit 0.
/// </summary>
public class ParameterBlock : IParameterBlock
{
    private const uint StoreIndex = 0x1010;
    private const uint RestoreIndex = 0x1011;
    private static readonly byte[] Save = { (byte)'s', (byte)'a', (byte)'v', (byte)'e' };
    private static readonly byte[] Load = { (byte)'l', (byte)'o', (byte)'a', (byte)'d' };
    private readonly ISdoService _sdoService;
    private readonly int _subIndex;

    private ParameterBlock(string name, ISdoService sdoService, int subIndex, ulong storeCapabilities, bool canRestore)
    {
        Name = name;
        _sdoService = sdoService;
        _subIndex = subIndex;
        SavesOnCommand = (storeCapabilities & 0x01) != 0;
        SavesAutonomously = (storeCapabilities & 0x02) != 0;
        CanRestore = canRestore;
    }

    public string Name { get; }
    public bool SavesAutonomously { get; }
    public bool SavesOnCommand { get; }
    public bool CanRestore { get; }

    public Task Store() => _sdoService.WriteIndexAsync((int)StoreIndex, _subIndex, Save);

    public Task Restore() => _sdoService.WriteIndexAsync((int)RestoreIndex, _subIndex, Load);

    /// <summary>
    /// The block at the sub-index, its capabilities read from the device; null when the device has
    /// neither a store nor a restore entry for it.
    /// </summary>
    public static async Task<IParameterBlock> Create(string name, ISdoService sdoService, int subIndex)
    {
        var store = await TryRead(sdoService, StoreIndex, subIndex).ConfigureAwait(false);
        var restore = await TryRead(sdoService, RestoreIndex, subIndex).ConfigureAwait(false);
        return store == null && restore == null ? null : new ParameterBlock(name, sdoService, subIndex, store ?? 0, (restore & 0x01) == 1);
    }

    private static async Task<ulong?> TryRead(ISdoService sdoService, uint index, int subIndex)
    {
        try
        {
            return VariableDataConverter.BytesToUInteger(await sdoService.ReadIndexAsync((int)index, subIndex).ConfigureAwait(false));
        }
        catch (Exception)
        {
            return null;
        }
    }
}
