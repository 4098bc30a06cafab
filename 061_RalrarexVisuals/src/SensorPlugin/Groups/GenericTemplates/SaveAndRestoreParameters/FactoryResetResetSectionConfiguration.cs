/*
 * Reset help narrowed to factory reset alone, so the other three kinds never get entries.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public class FactoryResetResetSectionConfiguration : CompleteResetSectionConfiguration
{
    public override bool DeviceResetEnabled => false;
    public override bool ApplicationResetEnabled => false;
    public override bool BackToBoxEnabled => false;
}
