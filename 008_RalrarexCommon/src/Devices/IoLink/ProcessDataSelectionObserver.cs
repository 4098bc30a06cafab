/*
 * Watches reads and writes of one index/subindex pair, made of a data item's index and a given
 * subindex, and raises ProcessDataSelectionChanged when bytes first appear there or change. OnRead
 * and OnWrite share ProcessReadAndWrite. It drops null values and other addresses, then compares
 * the bytes against the last ones seen, held in _actualValue.
 */
using System;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink
{
    public sealed class ProcessDataSelectionObserver : IVariableChangeObserver
    {
        private readonly DataItemBase _processDataSelection;
        private readonly int _subIndex;

        /// <summary>
        /// Last bytes seen at the watched address. It is null until the first non-null access and
        /// afterwards holds the caller's array reference.
        /// </summary>
        private byte[] _actualValue;

        public ProcessDataSelectionObserver(DataItemBase processDataSelection, int subIndex)
        {
            _processDataSelection = processDataSelection ?? throw new ArgumentNullException(nameof(processDataSelection));
            _subIndex = subIndex;
        }

        public event EventHandler<VariableChangedEventArgs> ProcessDataSelectionChanged;

        /// <summary>
        /// Always false, so this observer never reports the watched pair as one whose writing
        /// changes other variables.
        /// </summary>
        public bool Modifies(int index, int subIndex)
        {
            return false;
        }

        public void OnWrite(int index, int subIndex, byte[] value)
        {
            ProcessReadAndWrite(index, subIndex, value);
        }

        public void OnRead(int index, int subIndex, byte[] value)
        {
            ProcessReadAndWrite(index, subIndex, value);
        }

        private void ProcessReadAndWrite(int index, int subIndex, byte[] value)
        {
            if (value == null)
            {
                return;
            }
            if (IndexAndSubIndexWasAccessed(index, subIndex))
            {
                // On the first access both checks run. ActualValueIsUnset stores the array and
                // notifies. ValueChanged then compares that same array with itself and returns
                // false, so only one event fires.
                if (ActualValueIsUnset(value))
                {
                    Notify(index, subIndex, value);
                }

                if (ValueChanged(value))
                {
                    Notify(index, subIndex, value);
                }
            }
        }

        private bool ValueChanged(byte[] value)
        {
            if (value.SequenceEqual(_actualValue))
            {
                return false;
            }
            _actualValue = value;
            return true;
        }

        private bool ActualValueIsUnset(byte[] value)
        {
            if (_actualValue == null)
            {
                _actualValue = value;
                return true;
            }
            return false;
        }

        private bool IndexAndSubIndexWasAccessed(int index, int subIndex)
        {
            return _processDataSelection.Index == index && _subIndex == subIndex;
        }

        private void Notify(int index, int subIndex, byte[] value)
        {
            ProcessDataSelectionChanged?.Invoke(this, new VariableChangedEventArgs(index, subIndex, value));
        }
    }
}
