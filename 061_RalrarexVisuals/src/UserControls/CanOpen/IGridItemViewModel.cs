/*
 * Grid item placed by column and span that can be removed when CanRemove allows.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.UserControls.CanOpen;

public interface IGridItemViewModel : INotifyPropertyChanged {
    public int Column      { get;}
    public int ColumnSpan  { get;}
    public bool CanRemove  { get; }
    public void Remove();
}
