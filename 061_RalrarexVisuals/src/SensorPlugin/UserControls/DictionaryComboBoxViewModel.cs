/*
 * Dictionary-backed combo box that only forwards its title-to-value pairs to the selection base.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class DictionaryComboBoxViewModel : DictionarySelectionViewModelBase
{
    public DictionaryComboBoxViewModel(Dictionary<string, object> states)
        : base(states)
    {
    }
}
