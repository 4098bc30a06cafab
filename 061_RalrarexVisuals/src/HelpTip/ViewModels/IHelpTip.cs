/*
 * Help tip data: an id, arbitrary content and a width and height.
 */
namespace Ralrarex.Visuals.HelpTip.ViewModels; 

public interface IHelpTip {
    string Id { get; set; }
    object Content { get; set; }
    int Width { get; set; }
    int Height { get; set; }
}
