/*
 * Holds the selectable chart properties and the chosen one. Any change to Items re-raises HasItems
 * and HasSelection so bindings stay current. SelectedItem is only set explicitly and is never
 * checked against Items.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Caliburn.Micro;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartPropertySelectorViewModel : ItemBindableBase
{
  private ISelectableChartProperty _selectedItem;

  public ChartPropertySelectorViewModel()
  {
    Items = new ObservableCollection<ISelectableChartProperty>();
    Items.CollectionChanged += Items_CollectionChanged;
  }

  public ObservableCollection<ISelectableChartProperty> Items { get; }

  public ISelectableChartProperty SelectedItem
  {
    get => _selectedItem;
    set => Set(ref _selectedItem, value);
  }

  public bool HasItems
  {
    get { return Items.Any(); }
  }

  public bool HasSelection
  {
    // True only from two items up, because a single item offers nothing to choose between.
    get { return Items.Count > 1; }
  }

  public override void Dispose()
  {
    base.Dispose();
    // The handler is detached before the list is cleared, and the Clear is run on the UI thread
    // through Caliburn's Execute.OnUIThread.
    Items.CollectionChanged -= Items_CollectionChanged;
    Execute.OnUIThread(() => { Items.Clear(); });
  }

  public void SetDefaultSelectedItem(ISelectableChartProperty item)
  {
    SelectedItem = item;
  }

  private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
  {
    NotifyOfPropertyChange(nameof(HasItems));
    NotifyOfPropertyChange(nameof(HasSelection));
  }
}
