using System;
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen.Safety;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// One row of the SRDO trace: the SRDO's number and the COB-IDs of its normal and inverted
    /// frame, which <see cref="Refresh"/> reads anew from its handler.
    /// </summary>
    public sealed class SrdoViewModel : PropertyChangedBase, IDisposable
    {
        private readonly SrdoHandler _srdo;

        public SrdoViewModel(SrdoHandler srdo)
        {
            _srdo = srdo;
        }

        public int SrdoNumber => _srdo.SrdoNumber;

        public uint CobId1 => _srdo.Configuration.CobId1;

        public uint CobId2 => _srdo.Configuration.CobId2;

        public override void Refresh()
        {
            NotifyOfPropertyChange(nameof(CobId1));
            NotifyOfPropertyChange(nameof(CobId2));
        }

        public void Dispose()
        {
        }
    }
}
