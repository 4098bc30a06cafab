/*
 * Observer addressed by index and subindex: Modifies answers for each address, and OnWrite and
 * OnRead receive the raw byte values.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink
{
    public interface IVariableChangeObserver
    {
        bool Modifies(int index, int subindex);
        void OnWrite(int index, int subindex, byte[] value);
        void OnRead(int index, int subindex, byte[] value);
    }
}
