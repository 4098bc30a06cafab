/*
 * State item with a title and an untyped value.
 */
namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public interface IDictionaryStateItem {
    string Title { get; }
    object Value { get; }
}
