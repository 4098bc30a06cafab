/*
 * Wraps a data item, exposing its Id and Name together with write and undo callbacks. Write and
 * Undo only run the callback given to the constructor, and either callback may be null, in which
 * case that call does nothing.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;

    using Ralrarex.Common.Import.IoLink.DataItem;

    using Caliburn.Micro;

    public class ItemContext : PropertyChangedBase
    {
        private readonly IDataItem _item;

        private readonly Action _undoAction;

        private readonly Action _writeAction;

        public ItemContext(IDataItem item, Action writeAction, Action undoAction)
        {
            _item = item;
            _writeAction = writeAction;
            _undoAction = undoAction;
        }

        public string Id => _item.Id;

        public string Name => _item.Name;

        public void Write()
        {
            _writeAction?.Invoke();
        }

        public void Undo()
        {
            _undoAction?.Invoke();
        }
    }
}
