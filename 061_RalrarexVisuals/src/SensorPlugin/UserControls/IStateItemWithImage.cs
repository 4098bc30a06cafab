/*
 * State item that also names an image source string.
 */
namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public interface IStateItemWithImage: IStateItem {
    string ImageSource { get; }
}
