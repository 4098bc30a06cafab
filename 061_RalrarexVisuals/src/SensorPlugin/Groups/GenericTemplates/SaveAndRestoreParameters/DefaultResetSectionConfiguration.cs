/*
 * Reset help that leaves out device reset and keeps the other three kinds.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public class DefaultResetSectionConfiguration : CompleteResetSectionConfiguration
{
    public override bool DeviceResetEnabled => false;
}
