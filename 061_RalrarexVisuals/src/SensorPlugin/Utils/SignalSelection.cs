/*
 * Pairs one signal with a priority and read-only metadata, and a null signal throws
 * ArgumentNullException. The metadata is copied into a new list, so later changes to the passed
 * sequence do not appear here, and adding to MetaData throws NotSupportedException.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{


    public class SignalSelection<TSignal> : ISignalSelection<TSignal>, IHaveMetaData
        where TSignal : class, ISignal
    {
        public SignalSelection(TSignal signal, int priority, IEnumerable<IMetaData> uiMetaData)
        {
            Signal = signal ?? throw new ArgumentNullException(nameof(signal));
            Priority = priority;
            MetaData = new ReadOnlyCollection<IMetaData>(uiMetaData.ToList());
        }

        public TSignal Signal { get; }

        public int Priority { get; }

        public bool SignalIsActive => ((IHaveIsActiveState) Signal).IsActive;


        public ICollection<IMetaData> MetaData { get; }
    }
}
