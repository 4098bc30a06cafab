/*
 * Supplies the CAN message IDs for EMCY, SYNC and TX PDOs 1–4. Property-change notification
 * reports when InitFromDevice, which is asynchronous, loads new IDs.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.CanOpen;

public interface ICanOpenMessageIdProvider : INotifyPropertyChanged
{
    uint EmcyMessageId { get; }

    uint SyncMessageId { get; }

    uint TxPdo1MessageId { get; }

    uint TxPdo2MessageId { get; }

    uint TxPdo3MessageId { get; }

    uint TxPdo4MessageId { get; }

    Task InitFromDevice();
}
