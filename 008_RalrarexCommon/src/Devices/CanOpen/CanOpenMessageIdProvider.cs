using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// The identifiers of a node's EMCY (1014h), of the SYNC (1005h) and of its TX PDOs (sub-index 1 of
/// 1800h to 1803h), the pre-defined connection set's until read from the node: EMCY 80h + node ID,
/// SYNC 80h, TX PDO n 180h + (n - 1) * 100h + node ID. An object the node lacks keeps the default.
/// </summary>
public class CanOpenMessageIdProvider : ICanOpenMessageIdProvider
{
    private readonly ISdoService _sdoService;
    private uint _emcyMessageId;
    private uint _syncMessageId = 0x80;
    private readonly uint[] _txPdoMessageIds = new uint[4];

    public CanOpenMessageIdProvider(ISdoService sdoService, int nodeId)
    {
        _sdoService = sdoService;
        _emcyMessageId = 0x80u + (uint)nodeId;
        for (var pdo = 0; pdo < 4; pdo++)
        {
            _txPdoMessageIds[pdo] = 0x180u + 0x100u * (uint)pdo + (uint)nodeId;
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public uint EmcyMessageId => _emcyMessageId;
    public uint SyncMessageId => _syncMessageId;
    public uint TxPdo1MessageId => _txPdoMessageIds[0];
    public uint TxPdo2MessageId => _txPdoMessageIds[1];
    public uint TxPdo3MessageId => _txPdoMessageIds[2];
    public uint TxPdo4MessageId => _txPdoMessageIds[3];

    public Task InitFromDevice()
    {
        return Task.Run(() =>
        {
            Read(0x1014, 0, ref _emcyMessageId, nameof(EmcyMessageId));
            Read(0x1005, 0, ref _syncMessageId, nameof(SyncMessageId));
            for (var pdo = 0; pdo < 4; pdo++)
            {
                Read(0x1800 + pdo, 1, ref _txPdoMessageIds[pdo], $"TxPdo{pdo + 1}MessageId");
            }
        });
    }

    /// <summary>
    /// The COB-ID's 11-bit identifier; its flag bits are not part of it.
    /// </summary>
    private void Read(int index, int subIndex, ref uint messageId, string propertyName)
    {
        byte[] data;
        try
        {
            data = _sdoService.ReadIndex(index, subIndex);
        }
        catch (Exception)
        {
            // The node lacks the object: the default stays.
            return;
        }

        var cobId = (uint)VariableDataConverter.BytesToUInteger(data) & 0x7FF;
        if (cobId != messageId)
        {
            messageId = cobId;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
