/*
 * Collects, from imported data items, the index/subindex pairs whose writing modifies other
 * variables, and classifies writes against them. Every write raises WriteEvent. A write that hits
 * such a pair first raises ModifyingWriteEvent, unless SuppressModifyingWriteEvent is set. Reads
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink
{
    public class VariableChangeObserver : IVariableChangeObserver
    {
        public VariableChangeObserver(IEnumerable<DataItemBase> items)
        {
            foreach (var item in items)
            {
                if (item.ModifiesOtherVariables)
                {
                    // Whole items are keyed with subindex 0. Members of a composite item use the
                    // parent's index with the member's own subindex.
                    _indicesThatModify.Add(new Tuple<int, int>(item.Index, 0));
                }
                if (item is CompositeItem composite)
                {
                    foreach (var compositeItem in composite.Items)
                    {
                        if (compositeItem.ModifiesOtherVariables)
                        {
                            _indicesThatModify.Add(new Tuple<int, int>(item.Index, compositeItem.RecordInfo.SubIndex));
                        }
                    }
                }
            }

        }
        private readonly List<Tuple<int, int>> _indicesThatModify = new List<Tuple<int, int>>();

        public event EventHandler<VariableChangedEventArgs> WriteEvent;
        public event EventHandler<VariableChangedEventArgs> ModifyingWriteEvent;

        /// <summary>
        /// Checked on each write, so changing it takes effect from the next OnWrite.
        /// </summary>
        public bool SuppressModifyingWriteEvent { get; set; }

        public bool Modifies(int index, int subindex)
        {
            // A whole-item entry matches any subindex written, and a whole-item write matches any entry.
            if (_indicesThatModify.Any(t => t.Item1 == index && (t.Item2 == 0 || subindex == 0)))
            {
                return true;
            }

            // Otherwise only an exact pair matches. With only the entry (7,2), Modifies(7,2) is
            // true, Modifies(7,3) is false, and Modifies(7,0) has already returned true above.
            return _indicesThatModify.Any(t => t.Item1 == index && t.Item2 == subindex);
        }

        public void OnWrite(int index, int subIndex, byte[] value)
        {
            // Suppression only mutes ModifyingWriteEvent; WriteEvent below still fires, and always
            // after the modifying event.
            if (!SuppressModifyingWriteEvent && Modifies(index, subIndex))
            {
                OnModifyingWrite(index, subIndex, value);
            }
            WriteEvent?.Invoke(this, new VariableChangedEventArgs(index, subIndex, value));
        }
        public void OnRead(int index, int subIndex, byte[] value)
        { }

        private void OnModifyingWrite(int index, int subIndex, byte[] value)
        {
            ModifyingWriteEvent?.Invoke(this, new VariableChangedEventArgs(index, subIndex, value));
        }
    }
}
