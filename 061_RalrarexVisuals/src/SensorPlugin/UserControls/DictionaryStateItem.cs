/*
 * Immutable pairing of a dictionary key, used as the displayed title, with its value.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class DictionaryStateItem : IDictionaryStateItem
{
    public DictionaryStateItem(KeyValuePair<string, object> keyPair)
    {
        Title = keyPair.Key;
        Value = keyPair.Value;
    }

    public string Title { get; }

    public object Value { get; }
}
