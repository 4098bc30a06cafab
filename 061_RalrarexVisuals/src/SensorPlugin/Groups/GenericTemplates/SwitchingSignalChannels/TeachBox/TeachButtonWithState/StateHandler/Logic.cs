/*
 * Whether conditions are combined with And or Or.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

public enum Logic {
    And,
    Or
}
