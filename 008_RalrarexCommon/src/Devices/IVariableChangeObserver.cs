/*
 * Receives byte values written at an index and subindex; a settable flag controls write-event
 * suppression.
 */
namespace Ralrarex.Common.Devices;

public interface IVariableChangeObserver
{
    bool SuppressWriteEvent { get; set; }

    public void OnWrite(int index, int subindex, byte[] value);
}
