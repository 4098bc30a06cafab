/*
 * Reset help narrowed to device reset alone, so only a device-reset command gets an entry.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

public class DeviceResetResetSectionConfiguration : CompleteResetSectionConfiguration
{
    public override bool ApplicationResetEnabled => false;
    public override bool FactoryResetEnabled => false;
    public override bool BackToBoxEnabled => false;
}
