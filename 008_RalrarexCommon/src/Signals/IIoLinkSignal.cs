/*
 * IO-Link signal contract that adds explicit Activate and Deactivate calls to a signal with
 * metadata and an active state.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    public interface IIoLinkSignal : ISignal, IHaveMetaData, IHaveIsActiveState
    {
        void Activate();
        void Deactivate();
    }
}
