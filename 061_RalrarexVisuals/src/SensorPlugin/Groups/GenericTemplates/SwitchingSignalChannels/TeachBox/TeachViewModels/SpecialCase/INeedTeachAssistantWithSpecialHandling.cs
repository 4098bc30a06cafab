namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;

/// <summary>
/// Marks a device model whose two-point teach needs the special-case teach views (both teach
/// points of a switch point taught in one go before the result is applied).
/// </summary>
public interface INeedTeachAssistantWithSpecialHandling
{
}
