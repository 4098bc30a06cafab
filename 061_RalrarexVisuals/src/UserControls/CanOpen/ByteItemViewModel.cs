/*
 * A grid header cell labelled by byte index that sits in that column, spans exactly one column and
 * can never be removed, so its Remove does nothing.
 */
using System.ComponentModel;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public class ByteItemViewModel : PropertyChangedBase, IGridItemViewModel, INotifyPropertyChanged
    {
        public ByteItemViewModel(int index)
        {
            DisplayName = $"Byte {index}";
            Column = index;
        }

        public string DisplayName { get; }

        public int Column { get; }
        public int ColumnSpan => 1;

        public bool CanRemove => false;

        public void Remove()
        {
        }
    }
}
