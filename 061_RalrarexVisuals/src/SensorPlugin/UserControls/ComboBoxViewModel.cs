/*
 * Combo box over a fixed set of state items: the public constructor applies an initial selection,
 * and the protected one leaves selection to subclasses.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class ComboBoxViewModel : StateSelectionViewModelBase
{
    public ComboBoxViewModel(IEnumerable<IStateItem> states, IStateItem initialSelectedItem)
        : base(states)
    {
        SelectedItem = initialSelectedItem;
    }

    protected ComboBoxViewModel(IEnumerable<IStateItem> states)
        : base(states)
    {
    }
}
