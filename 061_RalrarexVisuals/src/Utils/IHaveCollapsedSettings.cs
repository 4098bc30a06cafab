/*
 * Settings for how a collapsed state behaves and how it is saved.
 */
namespace Ralrarex.Visuals.Utils
{
    public interface IHaveCollapsedSettings
    {
        CollapsedStateSaveBehaviour SaveBehaviour { get; set; }
        CollapsedStateBehaviour CollapsedBehaviour { get; set; }
    }
}
