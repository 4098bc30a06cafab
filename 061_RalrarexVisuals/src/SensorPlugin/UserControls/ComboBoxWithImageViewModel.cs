/*
 * Image-capable combo box: both the states and the image items go to the base, and only the public
 * constructor sets an initial selection through SelectedItem.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class ComboBoxWithImageViewModel : StateSelectionWithImageViewModelBase
{
    public ComboBoxWithImageViewModel(IEnumerable<IStateItem> states, IEnumerable<IStateItemWithImage> stateItems, IStateItemWithImage initialSelectedItem)
        : base(states, stateItems)
    {
        SelectedItem = initialSelectedItem;
    }

    protected ComboBoxWithImageViewModel(IEnumerable<IStateItem> states, IEnumerable<IStateItemWithImage> stateItems)
        : base(states, stateItems)
    {
    }
}
