/*
 * Wraps one PDO mapping item as a removable grid cell that spans one column per byte. Remove only
 * raises Removed; subscribers do the actual removal.
 */
using System;
using Caliburn.Micro;
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public class MappingGridItemViewModel(PdoMappingItemViewModel mappingItemViewModel, int column) : PropertyChangedBase, IGridItemViewModel
    {
        private int _column = column;

        public event EventHandler Removed;

        public PdoMappingItemViewModel MappingItemViewModel { get; } = mappingItemViewModel;

        public int Column
        {
            get => _column;
            // Set raises PropertyChanged, so bindings follow a moved cell.
            set => Set(ref _column, value);
        }

        /// <summary>
        /// This is fixed at construction: a 4-byte item at column 2 covers columns 2 to 5.
        /// </summary>
        public int ColumnSpan { get; } = mappingItemViewModel.NumberOfBytes;

        public bool CanRemove => true;

        public string ToolTip => $"{MappingItemViewModel.Name}\n{MappingItemViewModel.IndexString}\n{MappingItemViewModel.AccessString}\n{MappingItemViewModel.DataTypeString}\n{MappingItemViewModel.BitLengthString}";

        public void Remove() => Removed?.Invoke(this, EventArgs.Empty);
    }
}
