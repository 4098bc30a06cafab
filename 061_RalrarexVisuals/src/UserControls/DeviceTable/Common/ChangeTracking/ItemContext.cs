/*
 * Ties a data item's id and name to caller-supplied delegates for writing, undoing and reading its
 * current variable state. The change tracking code works through these three calls without knowing
 * how each item is stored.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public class ItemContext : PropertyChangedBase
    {
        private readonly Func<IVariableState> _getState;
        private readonly IDataItem _item;
        private readonly Action _undoAction;
        private readonly Action _writeAction;

        public ItemContext(IDataItem item, Action writeAction, Action undoAction, Func<IVariableState> getState)
        {
            _item = item;
            _writeAction = writeAction;
            _undoAction = undoAction;
            _getState = getState;
        }

        public string Id => _item.Id;
        public string Name => _item.Name;

        public void Write()
        {
            // A null write or undo delegate makes the call a no-op, but GetState needs its
            // delegate to be non-null.
            _writeAction?.Invoke();
        }

        public void Undo()
        {
            _undoAction?.Invoke();
        }
        
        public IVariableState GetState()
        {
            return _getState.Invoke();
        }
    }
}
